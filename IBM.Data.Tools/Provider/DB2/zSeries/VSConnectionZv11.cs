/*
 * Extends the VSConnectionZv10 connection, keeping its providers and feature checks but swapping
 * in ProcedureZv11 for procedures. InitializeConnection must run the Zv10 setup first so its own
 * assignments win, then builds another DataConnZ from the server version. ExecuteCommand repeats
 * the Zv10 logic. OS390OPTIONS configs go to stored-procedure build handling and return -1 or 0,
 * or throw. Other commands run directly, and a debug-mode disable is always sent afterwards.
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
    public class VSConnectionZv11 : VSConnectionZv10
    {
        public VSConnectionZv11()
            : base()
        {
        }

        /// <summary>
        /// The Zv10 setup already records the time-zone and ALTER TABLE features, so only the
        /// procedure provider changes here. The DataConnZ the base built is replaced by one built
        /// from the same arguments.
        /// </summary>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_2Lvl).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);
            procFolderProvider = new ProcedureZv11(this);
            DataConn = new DataConnZ(this, "DB2", dbConnection.ServerVersion);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSWRAPPER_2Lvl).TraceInfo);
        }

        /// <summary>
        /// Only adds tracing around the inherited list; no features are added at this level.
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
        /// Has the same contract as the Zv10 override. An OS390OPTIONS config gives -1 when
        /// getActionType rejects the text, 0 after handling, or an Exception when an unhandled
        /// operation leaves a result set. Other configs return the result of vsCmd.ExecuteCommand.
        /// </summary>
        protected internal override int ExecuteCommand(VSCommand vsCmd, string config)
        {
            if (config.Contains("OS390OPTIONS"))
            {
                DataSet resSet = null;
                bool bIsDebugMode = false;
                string szCmd = vsCmd.DbCommandInst.CommandText;
                bool bRunCmdAlreadyHandled = false;
                // szCmd stays the original text passed to handle390SPOperations, whatever
                // getActionType assigns to the ref copy.
                string szUpperCmd = string.Copy(szCmd);
                SPBuildOptions optionsNeeded = SPBuildOptions.NONE;

                if (getActionType(ref szUpperCmd, ref optionsNeeded))
                {
                    bRunCmdAlreadyHandled = handle390SPOperations(vsCmd, szCmd, config, out resSet, ref bIsDebugMode);
                    // Only an unhandled operation that produced a result set is treated as an
                    // error; a null resSet leads to return 0.
                    if (false == bRunCmdAlreadyHandled)
                    {
                        if (null != resSet)
                        {
                            //Indicator to the caller that something went wrong
                            string errString = displayMeaningfulRes(resSet);
                            // A readable error is thrown to the caller, and a result without a
                            // readable message is traced and thrown with its raw content.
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
                    // Commands that getActionType does not take as stored-procedure actions are
                    // not executed on this path at all.
                    return -1;
                }

                return 0;
            }

            // This check guards only the direct-execution path below.
            if ((null == vsCmd) || (null == vsCmd.DbCommandInst) || (null == vsCmd.DbCommandInst.CommandText) || (vsCmd.DbCommandInst.CommandText.Length == 0))
            {
                throw new ArgumentException("ExecuteCommand");
            }

            bool bDebugMode = isDebugMode(config);

            try
            {
                // The ALLOW statement shares the caller's transaction, and its VSCommandException
                // is traced and swallowed so the command still runs.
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
                    // Runs after every direct execution, including when debug mode was never
                    // enabled or the command threw. Only a VSCommandException is swallowed, so
                    // other errors from this statement still propagate.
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
