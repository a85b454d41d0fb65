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
	/// Connection for Linux, Unix and Windows servers; the folder providers it creates pass this
	/// connection to their constructors.
	/// </summary>
	public class VSConnectionLUW : VSConnectionDB2
	{
		/// <summary>
		/// Runs the command through the base class, bracketed by compile-mode calls when isPsmMode
		/// accepts the SQL and config. The same vsCmd object carries all three calls, so its text
		/// and type are swapped and then restored between them.
		/// </summary>
		protected override int ExecuteCommand(VSCommand vsCmd, string config)
		{
			bool flag = false;
			int returnCode = 0;
			if (vsCmd == null)
				throw new System.ArgumentException("ExecuteCommand");
			if (vsCmd.DbCommandInst.CommandText == null || vsCmd.DbCommandInst.CommandText.Length == 0)
				throw new System.ArgumentException("ExecuteCommand");

			// The caller's SQL is saved here because the compile-mode call overwrites CommandText
			// on the same command.
			string origSQL = vsCmd.DbCommandInst.CommandText;
			flag = false;

			//check if need compile mode for debug
			bool psmMode = this.isPsmMode(((VSCommand)vsCmd).DbCommandInst.CommandText, config);
			if (psmMode)
			{
				try
				{
					// Clearing the parameters first ensures the stored procedure gets only the
					// single integer argument added below.
					vsCmd.DbCommandInst.Parameters.Clear();
                    vsCmd.DbCommandInst.CommandText = "sysproc.psmd_set_compilemode";
                    DB2Parameter sessionIdParm = new DB2Parameter();
                    sessionIdParm.Direction = ParameterDirection.Input;
                    // The value 1 is sent before the statement runs; the matching call after
                    // execution sends 0.
                    sessionIdParm.Value = 1;
                    sessionIdParm.DB2Type = DB2Type.Integer;
					vsCmd.DbCommandInst.Parameters.Add(sessionIdParm);
                    vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
                    vsCmd.ExecuteCommand();
				}
				catch (IBM.Data.DB2.DB2Exception exc)
				{
					// Each server error is written to the output window with its index, message,
					// native code, source and SQLSTATE. The statement still runs afterwards.
					for (int i=0; i < exc.Errors.Count; i++)
					{
						VSServiceProvider.OutputManagerInst.AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + exc.Errors[i].Message + ": " + exc.Errors[i].NativeError + ": " + exc.Errors[i].Source + ": " + exc.Errors[i].SQLState);
					}
					// A failed switch-on sets flag, so the switch-off call after execution is
					// skipped.
					flag = true;
				}
				catch (System.Exception e)
				{
					string[] arg = { e.Message };				
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GeneralErrorWindow", arg));
					flag = true;
				}
			}

			// The original SQL is restored as plain text, without the compile-mode value, whether
			// or not the compile-mode call succeeded.
			vsCmd.DbCommandInst.CommandText = origSQL;
			vsCmd.DbCommandInst.CommandType = CommandType.Text;
			if (psmMode)
			{
				vsCmd.DbCommandInst.Parameters.Clear();
			}
			try
			{
				returnCode = base.ExecuteCommand(vsCmd);
			}
			finally
			{
			// The switch-off call runs only when the switch-on call was made and did not throw,
			// also when the statement fails. Its own errors are reported but do not change returnCode.
			if (psmMode && !flag)
			{
				try
				{
					vsCmd.DbCommandInst.Parameters.Clear();
                    vsCmd.DbCommandInst.CommandText = "sysproc.psmd_set_compilemode";
                    DB2Parameter sessionIdParm = new DB2Parameter();
                    sessionIdParm.Direction = ParameterDirection.Input;
                    sessionIdParm.Value = 0;
                    sessionIdParm.DB2Type = DB2Type.Integer;
					vsCmd.DbCommandInst.Parameters.Add(sessionIdParm);
                    vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
                    vsCmd.ExecuteCommand();
				}
				catch (IBM.Data.DB2.DB2Exception exc)
				{
					for (int i=0; i < exc.Errors.Count; i++)
					{
						VSServiceProvider.OutputManagerInst.AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": " + exc.Errors[i].Message + ": " + exc.Errors[i].NativeError + ": " + exc.Errors[i].Source + ": " + exc.Errors[i].SQLState);
					}
					flag = true;
				}
				catch (System.Exception e)
				{
					string[] arg = { e.Message };				
					VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GeneralErrorWindow", arg));
					flag = true;
				}
			}
			}

            return returnCode;
		}
        
        /// <summary>
        /// check if this is a "create procedure" statement executed in debug mode.
        /// </summary>
        /// <param name="sql">sql statement</param>
        /// <returns>true, if in debug mode and sql is create procedure sql</returns>
        /// <returns>false, otherwise</returns>
        private bool isPsmMode(string sql, string config)
        {
            char[] delimiter = {' '};
            bool flag = false;
            string[] myArray = null;
            try
            {
				flag = isDebugMode(config);
				if (!flag)
				{
					return false;
				}
                flag = false;
                if (sql == null)
                {
                    return flag;
                }
                sql = sql.Trim();
                if (sql == null || sql.Length == 0)
                {
                    return flag;
                }
                // A limit of 2 keeps everything after the first space in one piece; the leading
                // spaces left in that piece are trimmed at the next step.
                myArray = sql.Split(delimiter, 2);
                if (myArray == null || myArray.Length == 0 || myArray[0] == null || myArray[0].Length == 0)
                {
                    return flag;
                }
                if (string.Compare(myArray[0],"CREATE",true) == 0)
                {
                    // Cutting "CREATE".Length characters is correct because the trimmed string
                    // starts with a first token that matched CREATE and has the same length.
                    sql = sql.Substring("CREATE".Length);
                    flag = true;
                }

                if (flag == false)
                {
                    return flag;
                }
                sql = sql.Trim();
                if (sql == null || sql.Length == 0)
                {
                    return false;
                }

                myArray = sql.Split(delimiter, 2);
                if (myArray == null || myArray.Length == 0 || myArray[0] == null || myArray[0].Length == 0)
                {
                    return false;
                }
                if (string.Compare(myArray[0],"PROCEDURE",true) == 0)
                {
                    return true;
                }
                
                return false;
            }
            catch
            {
                flag = false;
            }
            
            return flag;
        }     
		
		/// <summary>
		/// The default constructor.
		/// </summary>
		public VSConnectionLUW()
		{
		}

		/// <summary>
		/// The base runs first, and then every provider field is replaced with a Linux, Unix and
		/// Windows implementation. Anything that read these fields during the base call saw the
		/// base values.
		/// </summary>
		public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
			
			base.InitializeConnection(vsProvider, dbConnection);

			// instantiate all provider folder objects here
			this.tablesFolderProvider         = new TableLUW(this);
			this.viewsFolderProvider          = new ViewLUW(this);
			this.procFolderProvider           = new ProcedureLUW(this);
			this.funcFolderProvider           = new FunctionLUW(this);
			this.webServiceFolderProvider     = new WebServiceLUW(this);
			this.indexObjectProvider          = new IndexLUW(this);
			this.triggerObjectProvider        = new TriggerLUW(this);
			this.schemaObjectProvider         = new SchemaLUW(this);
			this.tablespaceObjectProvider     = new TablespaceLUW(this);
			this.primaryKeysObjectProvider    = new PrimaryKeyLUW(this);
			this.uniqueKeysObjectProvider     = new UniqueKeyLUW(this);
			this.foreignKeysObjectProvider    = new ForeignKeyLUW(this);
			this.constraintsObjectProvider    = new ConstraintLUW(this);
			this.privilegeUserObjectProvider  = new PrivilegeUserLUW(this);
			this.privilegeGroupObjectProvider = new PrivilegeGroupLUW(this);
			this.privilegeTableObjectProvider = new PrivilegeTableLUW(this);
			this.privilegeViewObjectProvider  = new PrivilegeViewLUW(this);
			this.privilegeRoutineObjectProvider = new PrivilegeRoutineLUW(this);
			
			// The connection is opened only long enough to read ServerType and ServerVersion. It
			// is closed again only if this method opened it, so a caller's open connection stays
			// open.
			bool shouldTheConnectionBeOpened = false;
			if (this.DbConnectionInst.State != ConnectionState.Open)
			{
				this.DbConnectionInst.Open();
				shouldTheConnectionBeOpened = true;
			}

			this.DataConn = new DataConnLUW(this, ((IBM.Data.DB2.DB2Connection)this.DbConnectionInst).ServerType, this.DbConnectionInst.ServerVersion);

			if (shouldTheConnectionBeOpened)
			{
				this.DbConnectionInst.Close();
			}
			
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
		}

		/// <summary>
		/// Loads schemas, tablespaces and privilege groups right after the base has registered the
		/// connection. A failure in any of those loads is wrapped as a VSConnectionException, just
		/// as a base failure is.
		/// </summary>
		public override string AddConnection(FilterInfo filterInfo)
		{
			if (filterInfo == null)
				throw new System.ArgumentException("AddConnection");

			string connectionXML;
			try
			{
				connectionXML = base.AddConnection(filterInfo);
				this.SchemaObjectProvider.GetDataReaderDbObject();
				this.TablespaceObjectProvider.GetDataReaderDbObject();
				this.PrivilegeGroupObjectProvider.GetDataReaderDbObject();
			}
			catch(Exception vsce)
			{
				VSConnectionException vsConnExc = new VSConnectionException("Could not add connection to VSCache", vsce);
				throw vsConnExc;
			}

			// A null or empty XML result from the base is treated as a failed add even when no
			// exception was thrown.
			if (connectionXML == null || connectionXML.Length == 0)
				throw new VSConnectionException("Could not add connection to VSCache");
			
			return connectionXML;
        }

		/* InitializeDebug */
		public override void InitializeDebug(Int32 sessionID, out VSCommand setSessionCommand, out VSCommand cleanupSessionCommand, out String daemonHost, out UInt16 daemonPort)
		{			

            DebugTrace trace = new DebugTrace("VSConnectionLUW.InitializeDebug", DebugLog.LogChannel.Amber, 3, "VSConnectionLUW.cs", 0);
            trace.debug(0, String.Format("Creating setSession and cleanupSession with session ID: {0}", sessionID));
            
            daemonHost = null;
			daemonPort = 0;
			// Create the SET_SESSION() syntax string
			String setSql = "SYSPROC.PSMD_SET_SESSION";

			// Create the VSCommand 
			setSessionCommand = new VSCommand(setSql, CommandType.StoredProcedure, this);

			// Add Session ID Id (INPUT)
			VSParameter parm = setSessionCommand.CreateParameter();
			parm.DbParameterInst.ParameterName = "SESSIONID";
			parm.DbParameterInst.DbType = System.Data.DbType.Double;
			parm.DbParameterInst.Direction = ParameterDirection.Input;
			// The Int32 session ID is widened to double to match the Double DbType set above;
			// every Int32 value converts exactly.
			parm.DbParameterInst.Value = (double)sessionID;

			// Add a RESULT (OUTPUT)     
			VSParameter resultParm = setSessionCommand.CreateParameter();
			resultParm.DbParameterInst.ParameterName = "RESULT";
			resultParm.DbParameterInst.DbType = System.Data.DbType.Int32;
			resultParm.DbParameterInst.Direction = ParameterDirection.Output;

			// Add the parameters to the VSCommand
			setSessionCommand.DbCommandInst.Parameters.Add(parm.DbParameterInst);
			setSessionCommand.DbCommandInst.Parameters.Add(resultParm.DbParameterInst);

			// Create the CLEAR_SESSION() syntax string
			String clearSql = "SYSPROC.PSMD_CLEAR_SESSION";

			// Create the VSCommand 
			cleanupSessionCommand = new VSCommand(clearSql, CommandType.StoredProcedure, this);

			// Add Session ID Id (INPUT)
			parm = cleanupSessionCommand.CreateParameter();
			parm.DbParameterInst.ParameterName = "SESSIONID";
			parm.DbParameterInst.DbType = System.Data.DbType.Double;
			parm.DbParameterInst.Direction = ParameterDirection.Input;
			parm.DbParameterInst.Value = (double)sessionID;

			// Add a RESULT (OUTPUT)     
			resultParm = cleanupSessionCommand.CreateParameter();
			resultParm.DbParameterInst.ParameterName = "RESULT";
			resultParm.DbParameterInst.DbType = System.Data.DbType.Int32;
			resultParm.DbParameterInst.Direction = ParameterDirection.Output;

			// Add the parameters to the VSCommand
			cleanupSessionCommand.DbCommandInst.Parameters.Add(parm.DbParameterInst);
			cleanupSessionCommand.DbCommandInst.Parameters.Add(resultParm.DbParameterInst);

            trace.debugExit(0, 0);
		}

		/// <summary>
		/// Adds LUW features on top of the base list. The XML and table-function flags need
		/// DataConn, so they are set only when InitializeConnection has already built it.
		/// </summary>
		public override void SignUpFeatureList() 
		{ 
			base.SignUpFeatureList();

			ListOfFeatures.SetFeature(ProviderFeature.PreCompileStoredProcedures, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.StoredProcedures, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.StoredProceduresCreateAlter, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.PackageCacheFilter, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.StoredProceduresLanguageFilter, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.ProcedureJDBC, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.ProcedureJDBCRoutine, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.WebServices, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.Functions, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.FunctionsCreateAlter, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.FunctionSpecific, SupportEnum.SUPPORTED);
			ListOfFeatures.SetFeature(ProviderFeature.FunctionJDBC, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.AlterSecurity, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.ExtendedSecurityEnabled, SupportEnum.SUPPORTED);

			// Do some runtime checking to see if XML and XML Indexes are supported
			if (this.DataConn != null)
			{
				try
				{
					if(this.XMLEnabled)
					{
						ListOfFeatures.SetFeature(ProviderFeature.XMLDataType, SupportEnum.SUPPORTED);
						ListOfFeatures.SetFeature(ProviderFeature.XMLIndexes, SupportEnum.SUPPORTED);
						ListOfFeatures.SetFeature(ProviderFeature.XMLCodeGeneration, SupportEnum.SUPPORTED);
					}
					else
					{
						ListOfFeatures.SetFeature(ProviderFeature.XMLDataType, SupportEnum.NOT_SUPPORTED);
						ListOfFeatures.SetFeature(ProviderFeature.XMLIndexes, SupportEnum.NOT_SUPPORTED);
						ListOfFeatures.SetFeature(ProviderFeature.XMLCodeGeneration, SupportEnum.NOT_SUPPORTED);
						// Without XML support the XML type is also dropped from the data-type
						// list, so the type is not offered for columns.
						this.ListOfDataTypeFeatures.Remove("XML");
					}

					int major = ((IBM.Data.DB2.DB2Connection)this.DbConnectionInst).ServerMajorVersion;
					int minor = ((IBM.Data.DB2.DB2Connection)this.DbConnectionInst).ServerMinorVersion;
					int revisionLowerBound = ((IBM.Data.DB2.DB2Connection)this.DbConnectionInst).ServerRevisionVersion;

                    bool tableFunctionSupported = false;
					// Table functions are enabled only for server version 8.2 at revision 8 or
					// later. For example, 8.2.9 gives SUPPORTED, while 8.1.9 and 9.1.0 both give
					// NOT_SUPPORTED.
					if (major == 8 && minor == 2 && revisionLowerBound >= 8)
					{
                        tableFunctionSupported = true;
					}

                    ListOfFeatures.SetFeature(ProviderFeature.TableFunctionSupport, tableFunctionSupported ? SupportEnum.SUPPORTED : SupportEnum.NOT_SUPPORTED);
				}
				catch (Exception) // do nothing but leave the features as initialized
				{} 
			}

			// Encryption is set outside the try, so it is marked supported even when the runtime
			// checks fail.
			ListOfFeatures.SetFeature(ProviderFeature.Encryption, SupportEnum.SUPPORTED);
		}

		/// <summary>
		/// Takes the base data-type list and removes the types this server family does not offer.
		/// </summary>
		protected override void InitializeFeatureList()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);

			// First initialize all the features based on base
			base.InitializeFeatureList();

			// Now filter all the datatypes that are not supported at LUW
			if (this.ListOfDataTypeFeatures != null)
			{
				if (this.ListOfDataTypeFeatures.Count > 0)
				{
					try
					{
						// The removals share one try block, so an exception on any of them leaves
						// the types after it in the list.
						this.ListOfDataTypeFeatures.Remove("ROWID");
						this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
						this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
						this.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
						this.ListOfDataTypeFeatures.Remove("DATALINK");
					}
					catch (Exception) // do nothing but leave the features as initialized
					{} 
				}
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.LUW).TraceInfo);
		}

		/// <summary>
		/// This method is used to test the support of the provider for a ddl script type.
		/// </summary>
		/// <param name="scriptType">type of script to check for support.</param>
		/// <returns>True, if scripting format is supported by the connection.</returns>
		public override bool SupportsScriptType(string scriptType)
		{
			// CLR Stored Proc enablement
			if (scriptType == "CLRPROCWIZARD")
				return true;
			return base.SupportsScriptType(scriptType);			
		}

        public override DebuggerCommandBuilder GetDebuggerCommandBuilder() 
        {
            // Depends on SignUpFeatureList having run. Without TableFunctionSupport, null is
            // returned, so callers must handle the case where no builder exists.
            if (this.ListOfFeatures.IsFeatureSupported(ProviderFeature.TableFunctionSupport))
                return new IBM.Data.Tools.Provider.DB2.LUW.LuwDebuggerCommandBuilder(this);
            return null; 
        }


		/// <summary>
		/// Checking for the debug support.
		/// </summary>
		public override void CheckDebuggerSupport()
		{
			// The support check is delegated to whichever service is registered under this GUID;
			// if none is registered, the method does nothing.
			ICheckDebugSupport service = VSServiceProvider.GetService(new Guid("f9df2ec1-2e0f-46c8-9f04-f633ab14bce0")) as ICheckDebugSupport;

			if ( service != null )
			{
				service.CheckDebugSupport( this );
			}
		}
	}
}
