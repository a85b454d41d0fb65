using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

using IBM.Data.Informix;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.Informix
{
	/// <summary>
	/// Exported vs informix provider implementation
	/// </summary>
	public class IfxVSProvider : VSProvider
	{
		/// <summary>
		/// Tracing starts at Info until the provider applies the configured level, so construction
		/// and early calls are still traced.
		/// </summary>
		public IfxVSProvider() : base()
		{
			// Initially, turn tracing on.  When the real provider is
			// instantiated, this will be set to the user configured value
			//
			VSTrace.SetTraceLevel(VSComponent.OLEDBProvider, TraceLevel.Info);
			// This is the connection string keyword this provider uses for the user name.
			this.UserIDProperty = "User ID";
		}

		/// <summary>
		/// @see VSProvider::GetValidateKey
		/// </summary>
		override public string GetValidateKey() 
		{
			return ("Informix");
		}

		/// <summary>
		/// @see VSProvider::SignUpFeatureList
		/// </summary>
		override public void SignUpFeatureList()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceInfo);
			// Default is any feature that is present in the base class is turned ON
			// unless it is overriden here.
			//
			base.SignUpFeatureList();
			// Set features that are OFF by default.
			base.ListOfFeatures.SetFeature(ProviderFeature.DeriveParameters, SupportEnum.On);
		    // FB 74804, 75674
            base.ListOfFeatures.SetFeature(ProviderFeature.IncludeMaxLengthInResultSetCache, SupportEnum.On);
            base.ListOfFeatures.SetFeature(ProviderFeature.SchemaSupport, SupportEnum.On);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceInfo);
		}

		/// <summary>
		/// @see VSProvider::CreateConnection
		/// </summary>
		override public VSConnection CreateConnection(DbConnection dbConnection)
		{
			// Opening a closed connection here is undone in the finally block, so the caller gets
			// its connection back in the state it was passed in. The returned VSConnection wraps
			// that same object and may therefore hold a closed connection.
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceInfo);
			VsaiDB2Trace.FncEntry(730);
			// Make sure args are valid.
			//
			if (dbConnection == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.InformixProvider).TraceError,
					"CreateConnection: DbConnection is null");
				throw new ArgumentException("CreateConnection: DbConnection is null");
			}
			IfxConnection conn = dbConnection as IfxConnection;
			if (conn == null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceError,
					"CreateConnection: Could not cast DbConnection to IfxConnection");
				VsaiDB2Trace.FncData(730, 1, "CreateConnection: Could not cast DbConnection to IfxConnection");
				throw new ArgumentException("CreateConnection: Could not cast DbConnection to IfxConnection");
			}

			// Get connection information from the IfxConnection
			//
			VSConnection vsConnection = null;
			// This is true only when this method opened the connection. A connection that arrived
			// open is never closed here.
			bool connCameOpen = false;
			try
			{
				if (conn != null)
				{
					if (conn.State == ConnectionState.Closed)
					{
						// When beyondDB is the server type the connection may be
						// closed when we pass it in.
						// The IfxConnection will be left closed.
						conn.Open();
						connCameOpen = true;
					}

					// The server type and version are read while the connection is open. Both are
					// required to pick the VSConnection from the manager; an empty value counts as
					// a failure, the same as null.
					string sServerType = conn.ServerType;
					string sServerVersion = conn.ServerVersion;

					if (sServerType == null || sServerType.Length == 0)
					{
						VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceError,
							"Could not get ServerType from IfxConnection");
						VsaiDB2Trace.FncData(730, 2, "Could not get ServerType from IfxConnection");
						throw new CreateConnectionException("Could not get ServerType from IfxConnection");
					}
            
					if (sServerVersion == null || sServerVersion.Length == 0)
					{
						VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceError,
							"Could not get ServerVersion from IfxConnection");
						VsaiDB2Trace.FncData(730, 3, "Could not get ServerVersion from IfxConnection");
						throw new CreateConnectionException("Could not get ServerVersion from IfxConnection");
					}
            
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceError, sServerVersion);
					VsaiDB2Trace.FncData(730, 4, sServerVersion);
            
					vsConnection = 
						VSConnectionManager.GetManager().GetConnection(sServerType, 
						                                               sServerVersion, 
						                                               this, 
						                                               dbConnection);
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceError,
				                    "Could not create VSConnection:" + this.ExtensionName + dbConnection.ToString());
				VsaiDB2Trace.FncData(730, 6, "Could not create VSConnection:" + this.ExtensionName + dbConnection.ToString());
				VsaiDB2Trace.FncData(730, 7, ex.StackTrace);
				throw new CreateConnectionException("Could not create VSConnection:" +
				                                    this.ExtensionName + dbConnection.ToString(), ex);
			}
			finally
			{
			    // Close the connection if we opened it.
			    if (connCameOpen)
			    {
			        conn.Close();
			    }
			}

      // The manager can return null without throwing, so a null result is turned into the same
      // exception type the caller already handles.
      if (vsConnection == null)
      {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceError,
				"Could not create VSConnection:" + this.ExtensionName + dbConnection.ToString());
			  VsaiDB2Trace.FncData(730, 8, "Could not create VSConnection:" + this.ExtensionName + dbConnection.ToString());
          throw new CreateConnectionException("Could not create VSConnection:" +
                                              this.ExtensionName + dbConnection.ToString());
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBProvider).TraceInfo);

      return vsConnection;
		}

		/// <summary>
		/// @see VSProvider::CreateConnection
		/// </summary>
		override public VSConnection CreateConnection(DbConnection dbConnection,FilterInfo filterInfo)
		{
			// Temporarily, filter info is of no use to us.
			VSConnection vsConnection = null;
			// Any exception from the single-argument overload is swallowed, so this overload
			// signals failure only by returning null.
			try 
			{
				 vsConnection = CreateConnection(dbConnection);
			}
			catch {}
			return vsConnection;
		}

		#region Overridden protected members

		/// <summary>
		/// @see VSProvider::InitializeFeatureList
		/// </summary>
		override protected void InitializeFeatureList()
		{
			// Initialize our datatype support from the Informix provider object when
			// talking over the managed middleware
			string[] eNames = Enum.GetNames(Type.GetType("IBM.Data.Informix.IfxType, IBM.Data.Informix, Version=3.50.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"));

			if (eNames != null)
			{
				// Every IfxType name is registered as unsupported by default. The base
				// initialization and derived classes decide which of them to enable.
				foreach (string s in eNames)
				{
					ListOfDataTypeFeatures.Add(s, SupportEnum.Off);
					ListOfDataTypeInfoInst.Add(s, new VSDataTypeInfo(ConvertToDbType(s), s.Length));
				}

			}

			// The BYTE mappings are added after the base initialization so they sit alongside the
			// base's type maps. Adding the same key twice to these lists may throw, so this block
			// must run only once.
			base.InitializeFeatureList();
            //  FB 75459
                    ListOfDatabaseTypeToDbTypeInst.Add("BYTE", System.Data.DbType.Binary);
                    ListOfDatabaseTypeToFWTypeInst.Add("BYTE", "System.Byte[]");

		}

		/// <summary>
		/// @see VSProvider::ConvertToDbType
		/// </summary>
		override public DbType ConvertToDbType(string ifxTypeName)
		{
			// A null or empty type name is rejected before parsing.
			if (ifxTypeName == null || ifxTypeName.Length <= 0)
			{
				// Throw and ArgumentException whenever an unexpected(invalid argument)
				// value has been passed in.(wfc)
				throw new ArgumentException("ConvertToDbType");
			}

			IfxType dt = default(IfxType);
			
			try 
			{
				// Enum.Parse is case-sensitive here and throws for a name that is not an IfxType
				// member. Both that case and the null branch below end up as VSDataTypeException.
				object oIfxTypeMap = Enum.Parse(typeof(IfxType), ifxTypeName);
				if (oIfxTypeMap != null)
				{
					dt = (IfxType)oIfxTypeMap;
				}
				else
				{
					throw new VSDataTypeException("Could not ConvertToIfxType:  " + ifxTypeName);
				}
			}
			catch (Exception e)
			{
				throw new VSDataTypeException("Could not ConvertToIfxType", e);
			}

			// Return the DbType the provider maps the parsed type to.
			IfxParameter ifxParam = new IfxParameter();
			ifxParam.IfxType = dt;
			return ifxParam.DbType;
		}

		/// <summary>
		/// @see VSProvider::CreateDataAdapter
		/// </summary>
		override public VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
		{
			// The select command must wrap an IfxCommand; any other command type fails this cast
			// with InvalidCastException. A null vsSelectCommand is not checked here.
			IfxCommand ifxSelectCommand = (IfxCommand)vsSelectCommand.DbCommandInst;
			DbDataAdapter dataAdapter = new IfxDataAdapter(ifxSelectCommand);
			
			return new VSDataAdapter(dataAdapter, this);
		}

		/// <summary>
		/// @see VSProvider::CreateDASetAllCommands
		/// </summary>
		override public VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
		{
			if (vsSelectCommand == null)
			{
				// Throw and ArgumentException whenever an unexpected(invalid argument)
				// value has been passed in.(wfc)
				throw new ArgumentException("CreateDASetAllCommands");
			}

			VSDataAdapter vsDataAdapter = 
				CreateDataAdapter(vsSelectCommand);
			// The command builder produces its commands from the adapter's select command.
			// Generating the update and delete commands needs the select result to contain a key
			// or unique column, otherwise the builder throws.
			IfxCommandBuilder commandBuilder = new IfxCommandBuilder(
				(IfxDataAdapter)vsDataAdapter.DbDataAdapterInst);
			// All three commands come from one builder, so they share the same table and column
			// metadata taken from the select.
			vsDataAdapter.DbDataAdapterInst.UpdateCommand = commandBuilder.GetUpdateCommand();
			vsDataAdapter.DbDataAdapterInst.InsertCommand = commandBuilder.GetInsertCommand();
			vsDataAdapter.DbDataAdapterInst.DeleteCommand = commandBuilder.GetDeleteCommand();

			return vsDataAdapter;
		}

		/// <summary>
		/// @see VSProvider::CreateDASetInsertCommand
		/// </summary>
		override public VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
		{
			if (vsSelectCommand == null)
			{
				// Throw and ArgumentException whenever an unexpected(invalid argument)
				// value has been passed in.(wfc)
				throw new ArgumentException("CreateDASetInsertCommand");
			}

			VSDataAdapter vsDataAdapter = CreateDataAdapter(vsSelectCommand);
			IfxCommandBuilder commandBuilder = new IfxCommandBuilder(
			                                                         (IfxDataAdapter)vsDataAdapter.DbDataAdapterInst);
			vsDataAdapter.DbDataAdapterInst.InsertCommand = commandBuilder.GetInsertCommand();

			return vsDataAdapter;
		}

		/// <summary>
		/// @see VSProvider::CreateDASetDeleteCommand
		/// </summary>
		override public VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
		{
			if (vsSelectCommand == null)
			{
				// Throw and ArgumentException whenever an unexpected(invalid argument)
				// value has been passed in.(wfc)
				throw new ArgumentException("CreateDASetDeleteCommand");
			}

			VSDataAdapter vsDataAdapter = CreateDataAdapter(vsSelectCommand);
			IfxCommandBuilder commandBuilder = new IfxCommandBuilder(
			                                                         (IfxDataAdapter)vsDataAdapter.DbDataAdapterInst);
			vsDataAdapter.DbDataAdapterInst.DeleteCommand = commandBuilder.GetDeleteCommand();
	
			return vsDataAdapter;
		}

		/// <summary>
		/// @see VSProvider::CreateDASetUpdateCommand
		/// </summary>
		override public VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
		{
			if (vsSelectCommand == null)
			{
				// Throw and ArgumentException whenever an unexpected(invalid argument)
				// value has been passed in.(wfc)
				throw new ArgumentException("CreateDASetUpdateCommand");
			}

			VSDataAdapter vsDataAdapter = CreateDataAdapter(vsSelectCommand);
			IfxCommandBuilder commandBuilder = new IfxCommandBuilder(
			                                                         (IfxDataAdapter)vsDataAdapter.DbDataAdapterInst);
			vsDataAdapter.DbDataAdapterInst.UpdateCommand = commandBuilder.GetUpdateCommand();

			return vsDataAdapter;
		}

		/// <summary>
		/// @see VSProvider::DeriveParameters
		/// </summary>
		override public void DeriveParameters(ref VSCommand vsCmd)
		{
			// Validate arguments
			//
			if (vsCmd == null || vsCmd.DbCommandInst == null)
			{
				throw new ArgumentException("DeriveResultSets");
			}

			// Commands that are not IfxCommand are ignored silently, and their parameter
			// collection is left unchanged.
			IfxCommand ifxCommand = vsCmd.DbCommandInst as IfxCommand;
			if (ifxCommand != null)
			{
				IfxCommandBuilder.DeriveParameters(ifxCommand);
			}
		}

		/// <summary>
		/// @see VSProvider::TestConn
		/// </summary>
		override public bool TestConn(string connStr, out string errorString)
		{
			// On success, errorString stays null.
			errorString = null;
			bool retVal = false;

			try
			{
				// The using block disposes the connection as soon as the open succeeds, so a test
				// never leaves a connection open.
				using (IfxConnection conn = new IfxConnection(connStr))
				{
					conn.Open();
					retVal = true;
				}
			}
			catch (IfxException ifxEx)
			{
				// Both catch branches report only the exception message. Any exception, not just
				// IfxException, yields false instead of propagating.
				errorString = ifxEx.Message;
				retVal = false;
			}
			catch (Exception anyEx)
			{
				errorString = anyEx.Message;
				retVal = false;
			}

			return retVal;
		}

		#endregion

	}
}
