using System;
using System.Collections.Generic;
using System.Data;

using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;

using IBM.Data.Tools.DataType.Common;
using Microsoft.VisualStudio.Data.AdoDotNet;
using System.Runtime;
using IBM.Data.Tools.db2vutlx;
using System.Data.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	#region VSConnectionLUW
	/// <summary>
	/// Connection for the server on Linux, Unix and Windows. It creates the object providers,
	/// registers features and data types, and wraps procedure creation in debug compile mode.
	/// </summary>
	public class VSConnectionLUW: VSConnectionDB2
	{
		/// <summary>
		/// The command object is reused for the compile-mode calls and then restored. Its text is
		/// saved beforehand, and its type is reset to Text before the real statement runs.
		/// </summary>
		protected internal override int ExecuteCommand(VSCommand vsCmd, string config)
		{
			if (vsCmd == null || vsCmd.DbCommandInst.CommandText == null || vsCmd.DbCommandInst.CommandText.Length == 0)
				throw new ArgumentException("ExecuteCommand");

			int retVal = 0;

			string saveCmdText = vsCmd.DbCommandInst.CommandText;
			bool isErrorInSetCompile = false;

			// This is true only in debug configuration and only for a statement that begins CREATE
			// and has PROCEDURE next, after an optional OR and REPLACE.
			bool isCreateSp = isCreateSpForDebug(vsCmd.DbCommandInst.CommandText, config);

			if (isCreateSp)
			{
				// set compilemode
				try
				{
					// Existing parameters are cleared so that only the compile-mode value is sent
					// to the procedure.
					vsCmd.DbCommandInst.Parameters.Clear();
					vsCmd.DbCommandInst.CommandText = "sysproc.psmd_set_compilemode";

					DB2Parameter compilemode = new DB2Parameter();
					compilemode.Direction = ParameterDirection.Input;
					compilemode.Value = 1; // CCP_DEBUG
					compilemode.DB2Type = DB2Type.Integer;
					vsCmd.DbCommandInst.Parameters.Add(compilemode);

					vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
					vsCmd.ExecuteCommand();
				}
				catch (DB2Exception e)
				{
					for (int i = 0; i < e.Errors.Count; i++)
					{
						VSServiceProvider.OutputManagerInst.AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
					}
					// If compile mode could not be set, the statement still runs, but the reset is
					// skipped.
					isErrorInSetCompile = true;
				}
				catch (Exception e)
				{
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] { e.Message }));
					isErrorInSetCompile = true;
				}
			}

			// The original text and type are restored even when setting compile mode failed, and
			// the compile-mode value is taken off. The parameters cleared earlier are not restored.
			vsCmd.DbCommandInst.CommandText = saveCmdText;
			vsCmd.DbCommandInst.CommandType = CommandType.Text;
			if (isCreateSp)
			{
				vsCmd.DbCommandInst.Parameters.Clear();
			}
			// execute actual query
			try
			{
				retVal = base.ExecuteCommand(vsCmd);
			}
			finally
			{
			// Compile mode is reset only when it was set successfully, also when the statement
			// fails. Errors here are written to output and not thrown, so retVal is still returned.
			if (isCreateSp && !isErrorInSetCompile)
			{
				// unset compilemode
				try
				{
					vsCmd.DbCommandInst.Parameters.Clear();
					vsCmd.DbCommandInst.CommandText = "sysproc.psmd_set_compilemode";

					DB2Parameter compilemode = new DB2Parameter();
					compilemode.Direction = ParameterDirection.Input;
					compilemode.Value = 0; // CCP_NORMAL
					compilemode.DB2Type = DB2Type.Integer;
					vsCmd.DbCommandInst.Parameters.Add(compilemode);

					vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
					vsCmd.ExecuteCommand();
				}
				catch (DB2Exception e)
				{
					for (int i = 0; i < e.Errors.Count; i++)
					{
						VSServiceProvider.OutputManagerInst.AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " + e.Errors[i].Source + ": " + e.Errors[i].SQLState);
					}
					isErrorInSetCompile = true;
				}
				catch (Exception e)
				{
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GeneralErrorWindow", new string[] { e.Message }));
					isErrorInSetCompile = true;
				}
			}
			}

			return retVal;					
		}

		/// <summary>
		/// Checks the statement word by word, splitting on spaces only, so tabs or newlines between
		/// keywords stop a match. For example, "CREATE OR REPLACE PROCEDURE P1" gives true, and
		/// "CREATE TABLE T" gives false. Any exception makes the result false.
		/// </summary>
		private bool isCreateSpForDebug(string parseStmt, string config)
		{
			bool isObfSp = false; // specifies whether statement is "CREATE OR REPLACE PROCEDURE"

			// nLines will be always split with max lenght 2, where 
			// 1st - "CREATE" or "CREATE OR REPLACE"
			char[] separators = new char[] {' '};
			string[] nLines = null;
			bool isCreateSpStmt = false;

			try
			{
				isCreateSpStmt = isDebugMode(config);

				if (isCreateSpStmt)
				{
					isCreateSpStmt = false;

					if (parseStmt != null && parseStmt.Length != 0)
					{
						// 1. "CREATE"
						parseStmt = parseStmt.Trim();
						// Split with a count of 2 keeps the first word and leaves the rest of the
						// statement unsplit.
						if (parseStmt != null && parseStmt.Length != 0)
						{
							nLines = parseStmt.Split(separators, 2);
							if (nLines != null && nLines.Length != 0)
							{
								if (nLines[0] != null && nLines[0].Length != 0)
								{
									if (string.Compare(nLines[0], "CREATE", true) == 0)
									{
										// Only the keyword is removed here. The next step trims
										// the leading space before it compares again.
										parseStmt = parseStmt.Substring("CREATE".Length);
										isCreateSpStmt = true;
									}
								}
							}
						}
					}
				}
				
				// The OR, REPLACE and PROCEDURE checks each run on the remainder that the previous
				// step left. Only the PROCEDURE check sets the result, and each check only removes
				// its own keyword when it matches.
				if (isCreateSpStmt && parseStmt != null && parseStmt.Length != 0)
				{
					// 2. "OR "
					parseStmt = parseStmt.Trim();
					if (parseStmt != null && parseStmt.Length != 0)
					{
						nLines = parseStmt.Split(separators, 2);
						if (nLines != null && nLines.Length != 0)
						{
							if (nLines[0] != null && nLines[0].Length != 0)
							{
								if (string.Compare(nLines[0], "OR", true) == 0)
								{
									parseStmt = parseStmt.Substring("OR".Length);
								}
							}
						}
					}
				}

				if (isCreateSpStmt && parseStmt != null && parseStmt.Length != 0)
				{
					// 3. "REPLACE "
					parseStmt = parseStmt.Trim();
					if (parseStmt != null && parseStmt.Length != 0)
					{
						nLines = parseStmt.Split(separators, 2);
						if (nLines != null && nLines.Length != 0)
						{
							if (nLines[0] != null && nLines[0].Length != 0)
							{
								if (string.Compare(nLines[0], "REPLACE", true) == 0)
								{
									parseStmt = parseStmt.Substring("REPLACE".Length);
								}
							}
						}
					}
				}

				if (isCreateSpStmt && parseStmt != null && parseStmt.Length != 0)
				{
					// 4. "PROCEDURE "
					parseStmt = parseStmt.Trim();
					if (parseStmt != null && parseStmt.Length != 0)
					{
						nLines = parseStmt.Split(separators, 2);
						if (nLines != null && nLines.Length != 0)
						{
							if (nLines[0] != null && nLines[0].Length != 0)
							{
								if (string.Compare(nLines[0], "PROCEDURE", true) == 0)
								{
									isObfSp = true;
								}
							}
						}
					}
				}
			}
			catch
			{
				isObfSp = false;
			}

			return isObfSp;
		}

		public VSConnectionLUW()
		{

		}

		/// <summary>
		/// Initializes the providers for database objects.
		/// </summary>
		/// <param name="vsProvider">Reference to VSProvider</param>
		/// <param name="dbConnection">Database connection</param>
		public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderLUW).TraceInfo);

			base.InitializeConnection(vsProvider, dbConnection);

			// The object providers are created after the base initialization and before DataConn
			// is built. They replace any providers the base may have set.
			tablesFolderProvider = new TableLUW(this);
			viewsFolderProvider = new ViewLUW(this);
			procFolderProvider = new ProcedureLUW(this);
			funcFolderProvider = new FunctionLUW(this);
			webServiceFolderProvider = new WebServiceLUW(this);
			indexObjectProvider = new IndexLUW(this);
			triggerObjectProvider = new TriggerLUW(this);
			schemaObjectProvider = new SchemaLUW(this);
			tablespaceObjectProvider = new TablespaceLUW(this);
			primaryKeysObjectProvider = new PrimaryKeyLUW(this);
			uniqueKeysObjectProvider = new UniqueKeyLUW(this);
			foreignKeysObjectProvider = new ForeignKeyLUW(this);
			constraintsObjectProvider = new ConstraintLUW(this);
			privilegeUserObjectProvider = new PrivilegeUserLUW(this);
			privilegeGroupObjectProvider = new PrivilegeGroupLUW(this);
			privilegeTableObjectProvider = new PrivilegeTableLUW(this);
			privilegeViewObjectProvider = new PrivilegeViewLUW(this);
			privilegeRoutineObjectProvider = new PrivilegeRoutineLUW(this);

			bool needToClosed = false;
			// The server type and version can only be read on an open connection. It is opened
			// here if needed and then returned to the closed state it was in.
			if (this.DbConnectionInst.State != ConnectionState.Open)
			{
				this.DbConnectionInst.Open();
				needToClosed = true;
			}
			
			//set DataConn to the class variable
			DataConn = new DataConnLUW(this, ((DB2Connection)this.DbConnectionInst).ServerType, this.DbConnectionInst.ServerVersion);

			if (needToClosed)
				this.DbConnectionInst.Close();

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderLUW).TraceInfo);
		}

		/// <summary>
		/// Adds a connection to the database list which is kept in the VSCache.
		/// </summary>
		/// <param name="filterInfo">Filter information for the connection</param>
		/// <returns></returns>
		public override string AddConnection(FilterInfo filterInfo)
		{
			// A null filter is rejected with ArgumentException and not with VSConnectionException.
			if (filterInfo == null)
				throw new ArgumentException("AddConnection");

			string name;

			// These readers are used to surface connection errors early. Any failure, including
			// one from the base method, is wrapped in VSConnectionException.
			try
			{
				// calling base method to gather common database objects

				name = base.AddConnection(filterInfo);
				
				SchemaObjectProvider.GetDataReaderDbObject();	//checking the connection for errors
				TablespaceObjectProvider.GetDataReaderDbObject();	//cheking the connection for errors
				PrivilegeGroupObjectProvider.GetDataReaderDbObject();	//checking the connection for errors
			}
			catch (Exception e)
			{
				throw new VSConnectionException("Could not add connection to VSCache", e);
			}

			// An empty name is treated as a failed add, just like an exception.
			if (name == null || name.Length == 0)
			{
				throw new VSConnectionException("Could not add connection to VSCache");
			}

			return name;
			
		}

		/// <summary>
		/// Provides the required VSCommands to initialize and cleanup the server debug session
		/// </summary>
		/// <param name="sessionID">The unique debug identifier</param>
		/// <param name="setSessionCommand">The VSCommand generated to initialize the server</param>
		/// <param name="cleanupSessionCommand">The VSCommand generated to cleanup the server</param>
		/// <param name="daemonHost">Will be set to null if Unified debugger is supported</param>
		/// <param name="daemonPort">Will be set to 0 if Unified debugger is supported</param>
		public override void InitializeDebug(int sessionID, out VSCommand setSessionCommand, out VSCommand cleanupSessionCommand, out string daemonHost, out ushort daemonPort)
		{
			// The set and cleanup commands carry the same session ID so that they act on the same
			// debug session.
			Trace t = new Trace("VSConnectionLUW.InitializeDebug", CTrace.traceComponents.DataAccess, 3, "VSConnectionLUW.cs");
			t.text(0, string.Format("Creating setSession and cleanupSession with session ID: {0}", sessionID));

			// The daemon host and port are not used here; the session is driven through the
			// SYSPROC procedures.
			daemonHost = null;
			daemonPort = 0;

			string setCmd = "SYSPROC.PSMD_SET_SESSION";
			setSessionCommand = new VSCommand(setCmd, CommandType.StoredProcedure, this);

			VSParameter sessionParam = setSessionCommand.CreateParameter();
			sessionParam.DbParameterInst.ParameterName = "SESSIONID";
			// The session ID is sent as a double. The RESULT output parameter holds the
			// procedure's return status.
			sessionParam.DbParameterInst.DbType = DbType.Double;
			sessionParam.DbParameterInst.Direction = ParameterDirection.Input;
			sessionParam.DbParameterInst.Value = (double)sessionID;

			VSParameter resultParam = setSessionCommand.CreateParameter();
			resultParam.DbParameterInst.ParameterName = "RESULT";
			resultParam.DbParameterInst.DbType = DbType.Int32;
			resultParam.DbParameterInst.Direction = ParameterDirection.Output;

			setSessionCommand.DbCommandInst.Parameters.Add(sessionParam.DbParameterInst);
			setSessionCommand.DbCommandInst.Parameters.Add(resultParam.DbParameterInst);

			string cleanupCmd = "SYSPROC.PSMD_CLEAR_SESSION";
			cleanupSessionCommand = new VSCommand(cleanupCmd, CommandType.StoredProcedure, this);

			sessionParam = cleanupSessionCommand.CreateParameter();
			sessionParam.DbParameterInst.ParameterName = "SESSIONID";
			sessionParam.DbParameterInst.DbType = DbType.Double;
			sessionParam.DbParameterInst.Direction = ParameterDirection.Input;
			sessionParam.DbParameterInst.Value = (double)sessionID;

			resultParam = cleanupSessionCommand.CreateParameter();
			resultParam.DbParameterInst.ParameterName = "RESULT";
			resultParam.DbParameterInst.DbType = DbType.Int32;
			resultParam.DbParameterInst.Direction = ParameterDirection.Output;

			cleanupSessionCommand.DbCommandInst.Parameters.Add(sessionParam.DbParameterInst);
			cleanupSessionCommand.DbCommandInst.Parameters.Add(resultParam.DbParameterInst);

			t.exit(0, 0);
		}

		/// <summary>
		/// Registers the features supported by this provider and the database.
		/// </summary>
		public override void SignUpFeatureList()
		{
			base.SignUpFeatureList();
			ListOfFeatures.SetFeature(ProviderFeature.ExportData, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.IndexExtendedProperties, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.PrivilegeExtendedProperties, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.Privileges, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.ContentBrowseRestrictions, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.Permissions, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.Functions, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.Debug_SP, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.SerialDefaultValue, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.GroupSearch, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.UserObjectSearch, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.StructuredType, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.InlineAttribute, SupportEnum.Supported);
			ListOfFeatures.SetFeature(ProviderFeature.RefAttribute, SupportEnum.Supported);



			// The XML and debugger features depend on DataConn and on server version details. Any
			// exception while reading them is ignored, which leaves those features at whatever the
			// base set.
			if (this.DataConn != null)
			{
				try
				{
					if (XMLEnabled)
					{
						ListOfFeatures.SetFeature(ProviderFeature.XISearch, SupportEnum.Supported);
						ListOfFeatures.SetFeature(ProviderFeature.XMLIndexExtendedProperties, SupportEnum.Supported);
						ListOfFeatures.SetFeature(ProviderFeature.XMLIndexes, SupportEnum.Supported);
					}
					else
					{
						ListOfFeatures.SetFeature(ProviderFeature.XISearch, SupportEnum.Unsupported);
						ListOfFeatures.SetFeature(ProviderFeature.XMLIndexExtendedProperties, SupportEnum.Unsupported);
						ListOfFeatures.SetFeature(ProviderFeature.XMLIndexes, SupportEnum.Unsupported);
						// Without XML support, the XML data type is also removed from the types
						// offered.
						ListOfDataTypeFeatures.Remove("XML");
					}

					int major = ((DB2Connection)this.DbConnectionInst).ServerMajorVersion;
					int minor = ((DB2Connection)this.DbConnectionInst).ServerMinorVersion;
					int rev = ((DB2Connection)this.DbConnectionInst).ServerRevisionVersion;
					bool support = false;
					// The unified debugger is marked supported only for server version 8.2 with
					// revision 8 or higher. Any other major or minor version counts as
					// unsupported.
					if ((major == 8) && (minor == 2) && (rev >= 8))
						support = true;
					ListOfFeatures.SetFeature(ProviderFeature.Unified_Debugger, (support ? SupportEnum.Supported : SupportEnum.Unsupported));
				}
				catch (Exception) { }
			}

			ListOfFeatures.SetFeature(ProviderFeature.InsteadOfTriggers, SupportEnum.Supported);

			return;
		}

		protected override void InitializeFeatureList()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderLUW).TraceInfo);
			base.InitializeFeatureList();

			// These data types are removed from the list because the provider does not offer them.
			// A failure part way through the removals is ignored, so the remaining types stay in
			// the list.
			if (this.ListOfDataTypeFeatures != null && this.ListOfDataTypeFeatures.Count != 0)
			{
				try
				{
					this.ListOfDataTypeFeatures.Remove("ROWID");
					this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
					this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
					this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
					this.ListOfDataTypeFeatures.Remove("DATALINK");
					this.ListOfDataTypeFeatures.Remove("BIGSERIAL");
					this.ListOfDataTypeFeatures.Remove("TIMESTAMPWITHTIMEZONE");
					this.ListOfDataTypeFeatures.Remove("SERIAL");
					this.ListOfDataTypeFeatures.Remove("INT8");
					this.ListOfDataTypeFeatures.Remove("SERIAL8");
					this.ListOfDataTypeFeatures.Remove("MONEY");
					this.ListOfDataTypeFeatures.Remove("DATETIME");
					this.ListOfDataTypeFeatures.Remove("TEXT");
					this.ListOfDataTypeFeatures.Remove("BYTE");
					this.ListOfDataTypeFeatures.Remove("CHAR1");
					this.ListOfDataTypeFeatures.Remove("SMALLFLOAT");
					this.ListOfDataTypeFeatures.Remove("NULL");
					this.ListOfDataTypeFeatures.Remove("INTERVALYEARMONTH");
					this.ListOfDataTypeFeatures.Remove("INTERVALDAYFRACTION");
					this.ListOfDataTypeFeatures.Remove("NCHAR");
					this.ListOfDataTypeFeatures.Remove("NVARCHAR");
					this.ListOfDataTypeFeatures.Remove("SET");
					this.ListOfDataTypeFeatures.Remove("MULTISET");
					this.ListOfDataTypeFeatures.Remove("LIST");
					this.ListOfDataTypeFeatures.Remove("ROW");
					this.ListOfDataTypeFeatures.Remove("SQLUDTVAR");
					this.ListOfDataTypeFeatures.Remove("SQLUDTFIXED");
					this.ListOfDataTypeFeatures.Remove("SMARTLOBLOCATOR");
					this.ListOfDataTypeFeatures.Remove("BOOLEAN");
					this.ListOfDataTypeFeatures.Remove("OTHER");
				}
				catch { }
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderLUW).TraceInfo);
		}

		public override bool SupportsScriptType(string scriptType)
		{
			if (scriptType == "CLRPROCWIZARD")
			{
				return true;
			}
			return base.SupportsScriptType(scriptType);
		}

		/// <summary>
		/// Get's the debugger commandbuilder for this connection.
		/// </summary>
		/// <returns>If the debugger commandbuilder is supported, gets a commandbuilder, otherwise returns null.</returns>
		public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
		{
			// A builder is returned only when SignUpFeatureList marked the unified debugger as
			// supported. Callers must handle a null result.
			if (ListOfFeatures.IsFeatureSupported(ProviderFeature.Unified_Debugger))
				return new LUWv8UnifiedDebuggerCommandBuilder(this);
			return null;
		}

		/// <summary>
		/// Checks that the configuration works for debugging.
		/// </summary>
		public override void CheckDebuggerSupport()
		{
			// If the service is not registered, no check is done and nothing is reported.
			ICheckDebugSupport checkWorkspace = VSServiceProvider.GetService(typeof(IBM.Data.Tools.Debugger.IDE.CheckDebugSupportForLUWv8).GUID) as ICheckDebugSupport;
			if (checkWorkspace != null)
			{
				checkWorkspace.CheckDebugSupport(this);
			}
		}

		#endregion
	}
}
