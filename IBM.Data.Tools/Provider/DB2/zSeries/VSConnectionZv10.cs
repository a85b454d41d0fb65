/*
 * Extends the VSConnectionZv9 connection with its own object providers, two features checked
 * against the server, and its own command execution. InitializeConnection runs the base setup
 * first, then overwrites the folder and trigger providers and the DataConn. Last, it asks the
 * server whether timestamps with time zone and extra ALTER TABLE processing are supported, and
 * records each one it confirms. ExecuteCommand splits on the config text. Configs containing
 * OS390OPTIONS go through stored-procedure build handling, and other commands run directly, with a
 * debug-mode disable always issued afterwards.
 */
using System;
using System.Data.Common;
using System.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class VSConnectionZv10 : VSConnectionZv9
    {
        public VSConnectionZv10()
            : base()
        {
        }

        /// <summary>
        /// The base setup runs first so the assignments below replace its providers: procedures and
        /// tables keep the Zv9 implementations, while views, functions and triggers get Zv10 ones.
        /// </summary>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_2Lvl).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);
            viewsFolderProvider = new ViewZv10(this);
            funcFolderProvider = new FunctionZv10(this);
            procFolderProvider = new ProcedureZv9(this);
            tablesFolderProvider = new TableZv9(this);
            triggerObjectProvider = new TriggerZv10(this);
            // DataConn is built from the version string the live connection reports.
            DataConn = new DataConnZ(this, "DB2", dbConnection.ServerVersion);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_2Lvl).TraceInfo);

            // The probe receives the ProviderFeature member name in upper case. The cast throws
            // InvalidCastException if DbConnectionInst is not a DB2Connection, and a data type or
            // feature is recorded only when the server confirms it.
            if (VSProviderFactory.isZOSFeatureSupported((DB2Connection)DbConnectionInst, Enum.GetName(typeof(ProviderFeature), ProviderFeature.SQL_SUPPORT_TIMEZONE).ToUpperInvariant()))
            {
                //Exposing TimeStamp With TimeZone data type as we are on ZOS V10
                ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, SupportEnum.SQL_FEATURE_SUPPORTED);
            }
            if (VSProviderFactory.isZOSFeatureSupported((DB2Connection)DbConnectionInst, Enum.GetName(typeof(ProviderFeature), ProviderFeature.SQL_SUPPORT_ALTER_TABLE_ADDITIONAL_PROCESSING).ToUpperInvariant()))
            {
                ListOfFeatures.SetFeature(ProviderFeature.SQL_SUPPORT_ALTER_TABLE_ADDITIONAL_PROCESSING,SupportEnum.SQL_FEATURE_SUPPORTED);
            }
        }

        /// <summary>
        /// Only adds tracing around the base list; the server-dependent features are set in
        /// InitializeConnection instead.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_2Lvl).TraceInfo);
            base.InitializeFeatureList();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_2Lvl).TraceInfo);
        }

        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
        }

        /// <summary>
        /// Returns -1 for an OS390OPTIONS config whose text getActionType does not accept, and 0
        /// when such a command was handled or left no result set. Otherwise it returns whatever
        /// vsCmd.ExecuteCommand returns, and it throws when an unhandled stored-procedure operation
        /// leaves a result set behind.
        /// </summary>
        protected internal override int ExecuteCommand(VSCommand vsCmd, string config)
        {
            if (config.Contains("OS390OPTIONS"))
            {
                DataSet resSet = null;
                bool bIsDebugMode = false;
                string szCmd = vsCmd.DbCommandInst.CommandText;
                bool bRunCmdAlreadyHandled = false;
                // szCmd keeps the original text for handle390SPOperations, whatever getActionType
                // assigns to its ref copy.
                string szUpperCmd = string.Copy(szCmd);
                SPBuildOptions optionsNeeded = SPBuildOptions.NONE;

                if (getActionType(ref szUpperCmd, ref optionsNeeded))
                {
                    bRunCmdAlreadyHandled = handle390SPOperations(vsCmd, szCmd, config, out resSet, ref bIsDebugMode);
                    // A non-null resSet after an unhandled operation carries the failure; a null
                    // one falls through to return 0.
                    if (false == bRunCmdAlreadyHandled)
                    {
                        if (null != resSet)
                        {
                            //Indicator to the caller that something went wrong
                            string errString = displayMeaningfulRes(resSet);
                            // A readable message is raised to the caller, and a set with no
                            // readable message is traced and raised with its raw content.
                            if (IBM.Data.Tools.db2vcxml.StringUtil.bIsStringValid(errString))
                            {
                                VsaiDB2Trace.FncData(667, 1, errString);
                                throw new Exception(errString);
                            }
                            else
                            {
                                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_0Lvl).TraceError, resSet.GetXml());
                                VsaiDB2Trace.FncData(667, 2, resSet.GetXml());
                                throw new Exception(resSet.GetXml());
                            }
                        }
                    }
                }//For cmds not directly concerned with SPs
                else
                {
                    return -1;
                }

                return 0;
            }

            // On the direct path, a null command, null command instance, or null or empty text
            // raises ArgumentException before any SQL is sent.
            if ((null == vsCmd) || (null == vsCmd.DbCommandInst) || (null == vsCmd.DbCommandInst.CommandText) || (vsCmd.DbCommandInst.CommandText.Length == 0))
            {
                throw new ArgumentException("ExecuteCommand");
            }

            bool bDebugMode = isDebugMode(config);

            try
            {
                // Enabling runs on the caller's transaction. A VSCommandException is traced and
                // swallowed, so the command still executes without debug mode.
                if (bDebugMode == true)
                {
                    try
                    {
                        //activate the debug mode for the debugger
                        VSCommand vsSetDebugModeAllow = CreateCommand("SET CURRENT DEBUG MODE ALLOW");
                        vsSetDebugModeAllow.DbCommandInst.CommandType = CommandType.Text;
                        vsSetDebugModeAllow.DbCommandInst.Transaction = vsCmd.DbCommandInst.Transaction;
                        vsSetDebugModeAllow.ExecuteCommand();
                    }
                    catch (VSCommandException ex)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_0Lvl).TraceError, ex.ToString());
                        VsaiDB2Trace.FncData(667, 3, ex.Message);
                    }
                }
                return vsCmd.ExecuteCommand();
            }
            finally
            {
                //Deactivate the debug mode
                try
                {
                    // DISALLOW is sent after every direct execution, even when debug mode was
                    // never enabled or the command threw. Only a VSCommandException from it is
                    // traced and dropped, so such a failure cannot replace the command's result or
                    // exception.
                    VSCommand vsSetDebugModeDisallow = CreateCommand("SET CURRENT DEBUG MODE DISALLOW");
                    vsSetDebugModeDisallow.DbCommandInst.CommandType = CommandType.Text;
                    vsSetDebugModeDisallow.DbCommandInst.Transaction = vsCmd.DbCommandInst.Transaction;
                    vsSetDebugModeDisallow.ExecuteCommand();
                }
                catch (VSCommandException ex1)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_0Lvl).TraceError, ex1.ToString());
                    VsaiDB2Trace.FncData(667, 4, ex1.Message);
                }
            }
        }
    }
}
