using System;
using System.Data;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using Microsoft.VisualStudio.Data;
using System.Diagnostics;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Task;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class VSConnectionZv9 : VSConnectionZ
    {
        /// <summary>
        /// override for the case of z/OS external procedure creation
        /// </summary>
        /// <param name="script"></param>
        /// <param name="transactionOption"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public override ArrayList ExecuteScript(string script, VSTransactionOption transactionOption, out string errorMessage)
        {
            // Without project settings or an OS390OPTIONS node, the script is run by the base
            // execution.
            errorMessage = null;
            ArrayList retList = new ArrayList();
            try
            {
                string settings = GetXml();
                if (null != settings && "" != settings)
                {
                    //Check whether the project level ZOSOPTIONS exist or not, if exist construct a option XML for CD zseries support. 
                    XmlDocument projDoc = new XmlDocument();
                    projDoc.LoadXml(settings);
                    XmlNode projZOSOptions = projDoc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                    if (null != projZOSOptions)
                    {
                        XmlDocument optionsXML = new XmlDocument();
                        // A CONFIG root is built holding a copy of the project OS390OPTIONS. It
                        // has the same shape as the config that executeSQL390 reads through the
                        // prefix CONFIG/OS390OPTIONS/.
                        XmlDeclaration decl = optionsXML.CreateXmlDeclaration("1.0", "UTF-16", String.Empty);
                        if (null != decl)
                        {
                            optionsXML.AppendChild(decl);
                            XmlNode config = optionsXML.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), String.Empty);
                            optionsXML.AppendChild(config);
                            XmlNode importNode = optionsXML.ImportNode(projZOSOptions, true);
                            if (null != importNode)
                            {
                                optionsXML.DocumentElement.AppendChild(importNode);
                                try
                                {
                                    //Check if script contains external SP
                                    string statementSeparator = null;
                                    UserSettingsUtil.getStatementSeparator(out statementSeparator);
                                    if (null == statementSeparator || 0 == statementSeparator.Length)
                                    {
                                        statementSeparator = "@";
                                    }
                                    // Only the first character of the configured separator is used
                                    // for splitting. "@" is the fallback when the user setting is
                                    // empty.
                                    string[] scriptSplit = script.Split(statementSeparator[0]);
                                    // The project options are passed only for a script flagged for
                                    // a workload refresh. Other scripts get a null config, which
                                    // makes the string overload fall back to the base execution.
                                    if (isExternalSP(scriptSplit))
                                    {
                                        retList = this.ExecuteScript(script, optionsXML.OuterXml, out errorMessage);
                                    }
                                    else
                                    {
                                        retList = this.ExecuteScript(script, null, out errorMessage);
                                    }
                                }
                                catch (Exception exce)
                                {
                                    errorMessage = exce.Message;
                                }
                            }
                        }
                        else
                        {
                            // This branch is reached only when no XML declaration could be
                            // created.
                            retList = base.ExecuteScript(script, transactionOption, out errorMessage);
                        }
                    }
                    else
                    {
                        retList = base.ExecuteScript(script, transactionOption, out errorMessage);
                    }
                }
                else
                {
                    retList = base.ExecuteScript(script, transactionOption, out errorMessage);
                }
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            return retList;
        }
        /// <summary>
        /// True when any statement chunk contains both "ScriptOptions" and "WLMRefresh". The match
        /// is case-sensitive and plain substring matching, so these words inside a comment or a
        /// literal also count.
        /// </summary>
        private bool isExternalSP(string[] scriptSplit)
        {
            for (int i = 0; i < scriptSplit.Length; i++)
            {
                if (scriptSplit[i].IndexOf("ScriptOptions") > -1)
                {
                    if (scriptSplit[i].IndexOf("WLMRefresh") > -1)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Execute a command
        /// </summary>
        /// <param name="cmdInst">instance to VSCommand</param>
        protected internal override int ExecuteCommand(VSCommand vsCmd, string config)
        {
            int res = -1;
            // When the config carries OS390OPTIONS, procedure statements are sent to the build
            // utility instead of being executed directly.
            if (config.Contains("OS390OPTIONS"))
            {
                DataSet ds = null;
                bool bHandled = false;
                bool bExecStatus = false;
                string sqlStmt = vsCmd.DbCommandInst.CommandText;

                string parseStmt = string.Copy(sqlStmt);
                SPBuildOptions buildOptions = SPBuildOptions.NONE;
                bool bRes = getActionType(ref parseStmt, ref buildOptions);

                // Statements that are not CREATE, DROP or ALTER REBUILD of a procedure return -1
                // here without being executed.
                if (!bRes)
                {
                    return res;
                }
                else
                {
                    //Query package level requirements for a connection for the first time only
                    if (bTestForBuildUtility)
                    {
                        XmlDocument configXML = null;
                        configXML = new XmlDocument();
                        configXML.LoadXml(config);
                        // sql and procName are null because QUERYLEVEL is the only option
                        // executeSQL390 accepts without a name.
                        ds = executeSQL390(vsCmd, null, null, configXML, SPBuildOptions.QUERYLEVEL);
                        bExecStatus = getExecStatus(vsCmd);
                        if (false == bExecStatus)
                        {
                            if (ds != null)
                                throw new Exception(ds.GetXml());
                            else
                                throw new Exception(CNLS.loadString("GeneralError"));
                        }
                        bTestForBuildUtility = false;
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, bTestForBuildUtility.ToString());
                        VsaiDB2Trace.FncData(676, 1, bTestForBuildUtility.ToString());
                    }

                    ds = null;
                    // A failure with no result DataSet still falls through to res = 0. Only a
                    // failure that comes with a DataSet is inspected.
                    bExecStatus = handle390SPOperations(vsCmd, sqlStmt, config, out ds, ref bHandled);
                    if (!bExecStatus && ds != null)
                    {
                        string msg = displayMeaningfulRes(ds);
                        // When no readable summary can be built, the raw XML is traced and thrown.
                        if (StringUtil.bIsStringValid(msg))
                        {
                            throw new Exception(msg);
                        }
                        else
                        {
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, ds.GetXml());
                            VsaiDB2Trace.FncData(676, 2, ds.GetXml());
                            throw new Exception(ds.GetXml());
                        }
                    }
                    res = 0;
                }
            }
            else
            {
                // These argument checks apply only to direct execution. The build utility path
                // reads CommandText without them.
                if (null == vsCmd || null == vsCmd.DbCommandInst || null == vsCmd.DbCommandInst.CommandText || 0 == vsCmd.DbCommandInst.CommandText.Length)
                {
                    VsaiDB2Trace.FncData(676, 3, "ExecuteCommand");
                    throw new System.ArgumentException("ExecuteCommand");
                }

                bool isDebug = isDebugMode(config);
                try
                {
                    // A failure to allow debug mode is only traced, so the statement still runs.
                    if (isDebug)
                    {
                        try
                        {
                            VSCommand cmdSetDebugMode = CreateCommand("SET CURRENT DEBUG MODE ALLOW");
                            cmdSetDebugMode.DbCommandInst.CommandType = CommandType.Text;
                            cmdSetDebugMode.DbCommandInst.Transaction = vsCmd.DbCommandInst.Transaction;
                            cmdSetDebugMode.ExecuteCommand();
                        }
                        catch (VSCommandException e)
                        {
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, e.ToString());
                            VsaiDB2Trace.FncData(676, 4, e.Message);
                            //To get debug started, just set ignore the exception in this case
                        }
                    }
                    res = vsCmd.ExecuteCommand();
                }
                finally
                {
                    VSCommand cmdSetDebugModeOff = null;
                    try
                    {
                        cmdSetDebugModeOff = CreateCommand("SET CURRENT DEBUG MODE DISALLOW");
                        cmdSetDebugModeOff.DbCommandInst.CommandType = CommandType.Text;
                        cmdSetDebugModeOff.DbCommandInst.Transaction = vsCmd.DbCommandInst.Transaction;
                        cmdSetDebugModeOff.ExecuteCommand();
                    }
                    catch (VSCommandException e)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, e.ToString());
                        VsaiDB2Trace.FncData(676, 5, e.Message);
                    }
                }//finally


            }// if simple version of execute command with full configxml 
            return res;
        }

        /// <summary>
        ///  Execute the script and generate the message string which can be used later on for SP attach  
        /// </summary>
        /// <param name="script"></param>
        /// <param name="configXML"></param>
        /// <returns></returns>
        public override String ExecuteScript(string script, string config)
        {
            if ((null == script) || (0 == script.Length))
            {
                throw new System.ArgumentException("ExecuteScript");
            }

            // With no config, the project OS390OPTIONS are not merged in at all.
            if ((null == config) || (0 == config.Length))
            {
                return base.ExecuteScript(script);
            }

            string res = null;
            string configXML = config;
            try
            {
                string settings = GetXml();
                if (null != settings && "" != settings)
                {
                    //Check whether the project level ZOSOPTIONS exist or not, if exist construct a option XML for CD zseries support. 
                    XmlDocument projDoc = new XmlDocument();
                    projDoc.LoadXml(settings);
                    XmlNode projZOSOptions = projDoc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                    if (null != projZOSOptions)
                    {
                        XmlDocument optionsXML = new XmlDocument();
                        XmlDeclaration decl = optionsXML.CreateXmlDeclaration("1.0", "UTF-16", String.Empty);
                        if (null != decl)
                        {
                            optionsXML.AppendChild(decl);
                            XmlNode configNode = optionsXML.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), String.Empty);
                            optionsXML.AppendChild(configNode);
                            XmlNode importNode = optionsXML.ImportNode(projZOSOptions, true);
                            if (null != importNode)
                            {
                                optionsXML.DocumentElement.AppendChild(importNode);
                                // 8 is the length of "<CONFIG>". projConfig is the rest of the
                                // built document, the OS390OPTIONS copy plus "</CONFIG>". That
                                // text replaces the caller's closing tag. For example,
                                // "<CONFIG><A/></CONFIG>" becomes
                                // "<CONFIG><A/><OS390OPTIONS>...</OS390OPTIONS></CONFIG>".
                                int config_start = optionsXML.OuterXml.IndexOf("<CONFIG>");
                                if (config_start >= 0)
                                {
                                    string projConfig = optionsXML.OuterXml.Substring(config_start + 8, optionsXML.OuterXml.Length - config_start - 8);
                                    // If config has no "</CONFIG>", LastIndexOf returns -1 and
                                    // Substring throws. The empty catch below then makes the
                                    // method return null.
                                    configXML = config.Substring(0, config.LastIndexOf("</CONFIG>")) + projConfig;
                                }
                            }
                        }
                    }
                }
                TaskServerDataAccess tsda = new TaskServerDataAccess();
                TaskExecuteScript execScript = tsda.createTaskExecuteScript(script, configXML, VSServiceProvider.TaskManagerInst, this);
                if (execScript != null)
                {
                    // The task runs synchronously. res holds its message text, or null when the
                    // task could not be created or any step threw.
                    execScript.RunSync(out res);
                }
            }//try
            catch (Exception)
            {
            }
            return res;
        }

        public override String ExecuteScript(string script)
        {
            return ExecuteScript(script, null);
        }

        /// <summary>
        /// Construct a string containing only the SP name, final result and retcode if available
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        protected string displayMeaningfulRes(DataSet ds)
        {
            String msg = null;

            if (null != ds)
            {
                XmlDocument doc = new XmlDocument();
                if (XmlUtil.bIsValidXml(ds.GetXml(), out doc))
                {
                    XmlNodeList nl = doc.DocumentElement.ChildNodes;
                    if (null != nl)
                    {
                        msg = CNLS.loadString("SeeErrorDetails") + "\r\n";
                        foreach (XmlNode row in nl)
                        {
                            if (null != row)
                            {
                                String rowText = row.Name + " : ";
                                foreach (XmlNode cell in row)
                                {
                                    if (null != cell)
                                    {
                                        // An empty RETCODE cell discards everything gathered so
                                        // far for the row, including the row name. Cells after it
                                        // are still appended, without that prefix.
                                        if (0 == String.Compare(CacheElem.RETCODE.ToString(), cell.Name) && false == StringUtil.bIsStringValid(cell.InnerText))
                                        {
                                            rowText = "";
                                            continue;
                                        }
                                        rowText += cell.InnerText + "\r\n";
                                    }
                                }
                                // A row reduced to an empty string adds nothing to the message.
                                if (StringUtil.bIsStringValid(rowText))
                                {
                                    msg += rowText;
                                }
                            }
                        }
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Returns the type of SP operation based on the SQL script.
        /// </summary>
        /// <param name="stmt">For CREATE we will effectively return the SP name.</param>
        /// <returns></returns>
        protected bool getActionType(ref string parseStmt, ref SPBuildOptions buildOptions)
        {
            bool bRes = false;
            char[] separators = new char[] { ' ' };
            string[] sqlStmt = null;

            try
            {
                if (null != parseStmt && 0 != parseStmt.Length)
                {
                    parseStmt = parseStmt.Trim();
                    if (null != parseStmt && 0 != parseStmt.Length)
                    {
                        sqlStmt = parseStmt.Split(separators, 2);
                        if (null != sqlStmt && 0 != sqlStmt.Length)
                        {
                            if (null != sqlStmt[0] && 0 != sqlStmt[0].Length)
                            {
                                if (0 == string.Compare(sqlStmt[0], "CREATE", true))
                                {
                                    buildOptions = SPBuildOptions.BUILD;
                                    // Drops the 6 characters of "CREATE". The first token matched
                                    // case-insensitively, so "create procedure" is accepted as
                                    // well.
                                    parseStmt = parseStmt.Substring(6);
                                }
                                else if (0 == string.Compare(sqlStmt[0], "DROP", true))
                                {
                                    parseStmt = parseStmt.Substring(4);
                                    parseStmt = parseStmt.Trim();
                                    if (null != parseStmt && 0 != parseStmt.Length)
                                    {
                                        buildOptions = SPBuildOptions.DESTROY;
                                    }
                                }
                                else
                                {
                                    // Any statement with fewer than three or four tokens throws
                                    // IndexOutOfRangeException on sqlStmt[1..3]. The empty catch
                                    // treats that as "not an ALTER REBUILD", so buildOptions stays
                                    // NONE.
                                    try
                                    {
                                        sqlStmt = parseStmt.Split(separators, 5);
                                        if (0 == string.Compare(sqlStmt[0], "ALTER", true) &&
                                            0 == string.Compare(sqlStmt[1], "REBUILD", true) &&
                                            0 == string.Compare(sqlStmt[2], "PROCEDURE", true))
                                        {
                                            buildOptions = SPBuildOptions.ALTER_REBUILD;
                                            // Drops the 13 characters of "ALTER REBUILD", leaving
                                            // " PROCEDURE name ...". The common PROCEDURE check
                                            // below then handles it the same way as CREATE and
                                            // DROP.
                                            parseStmt = parseStmt.Substring(13);
                                        }
                                        else if (0 == string.Compare(sqlStmt[0], "ALTER", true) &&
                                            0 == string.Compare(sqlStmt[1], "REBUILD", true) &&
                                            0 == string.Compare(sqlStmt[2], "DEBUG", true) &&
                                            0 == string.Compare(sqlStmt[3], "PROCEDURE", true))
                                        {
                                            buildOptions = SPBuildOptions.ALTER_REBUILD_DEBUG;
                                            // Drops the 19 characters of "ALTER REBUILD DEBUG".
                                            // The rest must then begin with PROCEDURE, or bRes
                                            // stays false.
                                            parseStmt = parseStmt.Substring(19);
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            // Whatever the verb, the remaining text must start with PROCEDURE for
                            // the result to be true. A plain SELECT or a CREATE TABLE therefore
                            // yields false and is not routed to the build utility.
                            if (null != parseStmt && 0 != parseStmt.Length)
                            {
                                parseStmt = parseStmt.Trim();
                                if (null != parseStmt && 0 != parseStmt.Length)
                                {
                                    sqlStmt = parseStmt.Split(separators, 2);
                                    if (null != sqlStmt && 0 != sqlStmt.Length)
                                    {
                                        if (null != sqlStmt[0] && 0 != sqlStmt[0].Length)
                                        {
                                            if (0 == string.Compare(sqlStmt[0], "PROCEDURE", true))
                                            {
                                                parseStmt = parseStmt.Substring("PROCEDURE".Length);
                                                if (null != parseStmt && 0 != parseStmt.Length)
                                                {
                                                    parseStmt = parseStmt.Trim();
                                                    if (null != parseStmt && 0 != parseStmt.Length)
                                                    {
                                                        // The procedure name ends at the first space,
                                                        // newline or '('. For example, "S.P1(IN A INT)"
                                                        // gives "S.P1". A tab is not a terminator, so a name
                                                        // followed by a tab keeps the tab and the text after
                                                        // it.
                                                        char[] nameTerminators = { ' ', '\n', '(' };
                                                        int pos = parseStmt.IndexOfAny(nameTerminators);
                                                        // pos is 0 only when the text after PROCEDURE starts
                                                        // with '('. In that case no name exists, and bRes
                                                        // stays false.
                                                        if (pos > 0)
                                                        {
                                                            parseStmt = parseStmt.Substring(0, pos);
                                                            if (null != parseStmt && 0 != parseStmt.Length)
                                                            {
                                                                parseStmt = parseStmt.Trim();
                                                                if (null != parseStmt && 0 != parseStmt.Length)
                                                                {
                                                                    bRes = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With no terminator at all, the whole remainder is
                                                            // taken as the name. For example, "DROP PROCEDURE
                                                            // S.P1" yields "S.P1".
                                                            bRes = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } 
                }
            }
            catch
            {
                bRes = false;
            }

            return bRes;
        }

        /// <summary>
        /// Interpret the rc of the build utility or workflows to determine whetehr build/drop operaion was successful or not
        /// </summary>
        /// <param name="cmdParam"></param>
        /// <returns>true/false</returns>
        private bool getExecStatus(VSCommand vsCmd)
        {
            TraceSwitch traceSwitch = VSTrace.GetTraceSwitch(VSComponent.UDB);
            VSTrace.EnterIf(traceSwitch != null && traceSwitch.TraceInfo);
            bool bRes = false;
            try
            {
                if (null == vsCmd)
                {
                    VSTrace.WriteLineIf(traceSwitch != null && traceSwitch.TraceError, "vsCmd == null");
                    VsaiDB2Trace.FncData(675, 1, "vsCmd == null");
                    throw new ArgumentNullException("vsCmd");
                }

                // executeSQL390 always binds exactly 13 parameters. Any other count means the
                // command was not prepared by it, and that is reported as a general error instead
                // of being read.
                if (vsCmd.DbCommandInst.Parameters.Count == 13)
                {
                    // Parameter 12 is the thirteenth, the output bound as PARM13. Its value is
                    // converted to decimal. The conversion throws if the text is not numeric, and
                    // that exception propagates to the caller.
                    decimal ctrlCd = Convert.ToDecimal(vsCmd.DbCommandInst.Parameters[12].Value, System.Globalization.CultureInfo.InvariantCulture);
                    // The accepted values are exactly 0, 4, and the closed range 1.15 to 1.21. For
                    // example, 1.2 passes and 1.22 fails. Every other value, including 8, counts
                    // as a failed build or drop.
                    if (4 == ctrlCd || 0 == ctrlCd || (1.15m <= ctrlCd && 1.21m >= ctrlCd))
                    {
                        bRes = true;
                    }
                    else
                    {
                        bRes = false;
                    }
                }
                else
                {
                VSTrace.WriteLineIf(traceSwitch != null && traceSwitch.TraceError, String.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                VsaiDB2Trace.FncData(675, 2, String.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                    throw new Exception(CNLS.loadString("GeneralError"));
            }
            }
            finally
            {
                VSTrace.ExitIf(traceSwitch != null && traceSwitch.TraceInfo);
            }
            return bRes;
        }

        /// <summary>
        /// Workaround for defect 133509 : Classic View : Sample External SP is not working
        /// STORED PROC 'FETCHSMTABLE' FAILED WITH SQLCODE: -805 
        /// </summary>
        /// <param name="vsCmd"></param>
        /// <param name="errMessage"></param>
        public override void handleWLMRefresh(VSCommand vsCmd, string wlmEnvName, out string errMessage)
        {
            errMessage = "";
            // The shared command is repurposed to call WLM_REFRESH. Its previous parameters are
            // cleared, so it cannot be reused for the earlier statement without being rebuilt.
            vsCmd.DbCommandInst.CommandText = "SYSPROC.WLM_REFRESH";
            CommandType cmdType = vsCmd.DbCommandInst.CommandType;
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            vsCmd.DbCommandInst.Parameters.Clear();

            // WLM Env Name
            IBM.Data.DB2.DB2Parameter parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = wlmEnvName;
            parameter.Size = 32;
            vsCmd.DbCommandInst.Parameters.Add(parameter);

            // Refresh delay
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 4;
            parameter.Direction = System.Data.ParameterDirection.Input;
            // Four blanks fill the VARCHAR(4) delay input, so no delay value is sent.
            parameter.Value = "    ";
            vsCmd.DbCommandInst.Parameters.Add(parameter);

            // Out parameter
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 120;
            parameter.Direction = System.Data.ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parameter);

            //Return code
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.Integer;
            parameter.Direction = System.Data.ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parameter);

            DataTable outTab = vsCmd.GetDataTable();
            DataSet outResult = null;
            // As in executeSQL390, a bare table is wrapped so the lookup below can go through a
            // DataSet.
            if (null == outTab.DataSet)
            {
                outResult = new DataSet();
                outResult.Tables.Add(outTab);
            }
            else
            {
                outResult = outTab.DataSet;
            }

            if (null != outResult && null != outResult && 0 != outResult.Tables.Count)
            {
                // Only the first row of a table named "OUTPUT" is read. The text is appended after
                // a space, so a non-empty message starts with " ".
                if (null != outResult.Tables["OUTPUT"] && 0 != outResult.Tables["OUTPUT"].Rows.Count)
                {
                    DataRow row = outResult.Tables["OUTPUT"].Rows[0];
                    if (null != row["OUTPUT"] && !row.IsNull("OUTPUT"))
                    {
                        errMessage = errMessage + " " + (string)row["OUTPUT"];
                    }
                }
            }
            vsCmd.DbCommandInst.CommandType = cmdType;
        }

        protected bool handle390SPOperations(VSCommand vsCmd, string statementToExecute, string config, out DataSet ds, ref bool bHandled)
        {
            bool bres = false;
            bHandled = false;
            ds = null;

            if (null == statementToExecute || 0 == statementToExecute.Length || null == config || 0 == config.Length)
            {
                return bres;
            }
            string parseStmt = statementToExecute;
            SPBuildOptions buildOptions = SPBuildOptions.NONE;
            bres = getActionType(ref parseStmt, ref buildOptions);
            if (false == bres)
            {
                return bres;
            }

            //PMR# 93443,999,000 QDEF/QLib/APAR#PQ99863
            if (isDebugMode(config))
            {
                if (buildOptions == SPBuildOptions.BUILD)
                {
                    buildOptions = SPBuildOptions.BUILD_DEBUG;
                }
                if (buildOptions == SPBuildOptions.ALTER_REBUILD)
                {
                    buildOptions = SPBuildOptions.ALTER_REBUILD_DEBUG;
                }
            }

            // procName here is the bare name that getActionType left in parseStmt, not the full
            // statement.
            bres = perform390Handling(vsCmd, statementToExecute, parseStmt, config, buildOptions, out ds);
            if (bres == true)
            {
                bHandled = true;
            }

            return bres;
        }
        private bool perform390Handling(VSCommand vsCmd, string statementToExecute, string procName, string config, SPBuildOptions buildOption, out DataSet ds)
        {
            bool bres = false;
            ds = null;
            // Any empty argument returns false with a null DataSet, before any XML is parsed.
            if (null == statementToExecute || 0 == statementToExecute.Length || null == procName || 0 == procName.Length || null == config || 0 == config.Length)
            {
                return bres;
            }

            XmlDocument configXML = null;

            configXML = new XmlDocument();
            configXML.LoadXml(config);

            ds = executeSQL390(vsCmd, statementToExecute, procName, configXML, buildOption);
            bres = getExecStatus(vsCmd);
            return bres;
        }
        public DataSet executeSQL390(VSCommand vsCmd, string sql, string procName, XmlDocument doc, SPBuildOptions buildOptions)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceInfo);
            VsaiDB2Trace.FncEntry(674);
            DataSet retDataSet = null;

            // NONE means getActionType found no procedure operation, so nothing is called and null
            // is returned.
            if (buildOptions == SPBuildOptions.NONE) return retDataSet;
            if (buildOptions != SPBuildOptions.QUERYLEVEL)
            {
                // QUERYLEVEL is the only option that runs without a procedure name. ExecuteCommand
                // uses it with null sql and procName to probe the build utility.
                if (procName == null || procName.Length == 0) return retDataSet;
            }
            if (buildOptions == SPBuildOptions.BUILD ||
                buildOptions == SPBuildOptions.REBUILD ||
                buildOptions == SPBuildOptions.BUILD_DEBUG ||
                buildOptions == SPBuildOptions.ALTER_REBUILD ||
                buildOptions == SPBuildOptions.ALTER_REBUILD_DEBUG
                )
            {
                // Build and rebuild variants need the config XML for their options. DESTROY and
                // QUERYLEVEL may run with a null doc.
                if (doc == null) return retDataSet;
            }

            DataConnZ dataConnZ = this.DataConn as DataConnZ;
            String prefix = CacheElem.CONFIG.ToString() + "/" + Options390.OS390OPTIONS.ToString() + "/";
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, prefix);
            VsaiDB2Trace.FncData(674, 17, prefix);
            if (null != doc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, doc.OuterXml);
                VsaiDB2Trace.FncData(674, 16, doc.OuterXml);
            }
            String utility = null;
            if (null != doc)
            {
                utility = XmlUtil.getXmlForTag(doc, prefix + Options390.BUILD_UTILITY.ToString());
            }
            StringBuilder call_stmt = new StringBuilder("CALL ");
            if (null != utility && 0 < utility.Length)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, utility);
                call_stmt.Append(utility);
                VsaiDB2Trace.FncData(674, 15, call_stmt.ToString());
            }
            else
            {
                // The CALL target is resolved in this order: BUILD_UTILITY from the config XML,
                // then the user setting, then SYSPROC.DSNTPSMP. An empty value at any level falls
                // through to the next.
                if (false == UserSettingsUtil.get390BuildUtility(out utility) || null == utility || 0 == utility.Length)
                {
                    utility = "SYSPROC.DSNTPSMP";
                }
                call_stmt.Append(utility);
            }
            // There are thirteen markers, and they must match the thirteen parameters added below
            // in the same order. getExecStatus rejects any other parameter count.
            call_stmt.Append(" (?,?,?,?,?,?,?,?,?,?,?,?,?)");
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, call_stmt.ToString());
            VsaiDB2Trace.FncData(674, 14, call_stmt.ToString());
            System.Data.Common.DbParameterCollection pColl = vsCmd.DbCommandInst.Parameters;
            pColl.Clear();
            IBM.Data.DB2.DB2Parameter parameter = new IBM.Data.DB2.DB2Parameter();

            // PARM1 IN FUNC/PROC SUBTYPE
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 20;
            parameter.Direction = System.Data.ParameterDirection.Input;
            // The enum name itself is sent as the function subtype. Renaming an SPBuildOptions
            // member changes what the utility receives.
            parameter.Value = buildOptions.ToString();
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 13, (string)parameter.Value);

            // PARM2 IN SUBPROC
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 27;
            parameter.Direction = System.Data.ParameterDirection.Input;
            if (procName != null && 0 != procName.Length)
            {
                int index = 0;
                index = procName.IndexOf(".");
                // index > 0 means a schema qualifier is present. A leading dot, as in ".P1", is
                // not treated as qualified and gets a prefix.
                if (index > 0)
                {
                    parameter.Value = procName;
                }
                else
                {
                    // An unqualified name is prefixed with the build owner, or failing that with
                    // the connection user name. For example, owner ADMIN and name P1 give
                    // "ADMIN.P1". If both are empty, Value is left unset.
                    if (null != dataConnZ.Options.BuildOwner && 0 != dataConnZ.Options.BuildOwner.Length)
                    {
                        parameter.Value = dataConnZ.Options.BuildOwner + "." + procName;
                    }
                    else
                        if (null != dataConnZ.UserName && 0 != dataConnZ.UserName.Length)
                    {
                        parameter.Value = dataConnZ.UserName + "." + procName;
                    }
                }
            }
            else
            {
                parameter.Value = "";
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 12, (string)parameter.Value);
            pColl.Add(parameter);

            // PARM3 IN SOURCE
            string aux = null;
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            // 32672 is also used for PARM9 and bounds the statement text passed to the utility.
            parameter.Size = 32672;
            parameter.Direction = System.Data.ParameterDirection.Input;
            if (buildOptions == SPBuildOptions.BUILD ||
                buildOptions == SPBuildOptions.REBUILD ||
                buildOptions == SPBuildOptions.BUILD_DEBUG
                )
            {
                parameter.Value = sql;
            }
            else if (buildOptions == SPBuildOptions.ALTER_REBUILD)
            {
                // ALTER_REBUILD only comes from a statement whose text starts with "ALTER
                // REBUILD", which is 13 characters. Replacing that prefix turns the statement back
                // into a CREATE for the build utility. For example, "ALTER REBUILD PROCEDURE S.P1
                // (...)" becomes "CREATE PROCEDURE S.P1 (...)". This offset assumes single spaces
                // between the keywords, the same assumption getActionType makes.
                sql = "CREATE" + sql.Substring(13);
                parameter.Value = sql;
            }
            else if (buildOptions == SPBuildOptions.ALTER_REBUILD_DEBUG)
            {
                // Everything before the PROCEDURE keyword is replaced by CREATE. For example,
                // "ALTER REBUILD DEBUG PROCEDURE S.P1" or "ALTER REBUILD PROCEDURE S.P1" in debug
                // mode becomes "CREATE PROCEDURE S.P1".
                sql = "CREATE " + sql.Substring(sql.IndexOf("PROCEDURE", StringComparison.OrdinalIgnoreCase));
                parameter.Value = sql;
            }
            else
            {
                parameter.Value = "";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 11, (string)parameter.Value);

            // PARM4 IN EXTERNAL_OPTS
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 1024;
            parameter.Direction = System.Data.ParameterDirection.Input;

            if (null != doc)
            {
                utility = XmlUtil.getXmlForTag(doc, prefix + Options390.EXTERNAL_OPTIONS.ToString());
            }
            if (null != utility && 0 < utility.Length)
            {
                parameter.Value = utility;
            }
            else
            {
                parameter.Value = "";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 10, (string)parameter.Value);

            // PARM5 IN COMPILE_OPTS 
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 225;
            parameter.Direction = System.Data.ParameterDirection.Input;

            if (null != doc)
            {
                utility = XmlUtil.getXmlForTag(doc, prefix + Options390.COMPILE_OPTIONS.ToString());
            }
            if (null != utility && 0 < utility.Length)
            {
                parameter.Value = utility;
            }
            else
            {
                parameter.Value = "";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 9, (string)parameter.Value);

            // PARM6 IN LINK_OPTS
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 225;
            parameter.Direction = System.Data.ParameterDirection.Input;

            if (null != doc)
            {
                utility = XmlUtil.getXmlForTag(doc, prefix + Options390.LINK_OPTIONS.ToString());
            }
            if (null != utility && 0 < utility.Length)
            {
                parameter.Value = utility;
            }
            else
            {
                parameter.Value = "";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 8, (string)parameter.Value);

            // PARM7 IN BIND_OPTS
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 225;
            parameter.Direction = System.Data.ParameterDirection.Input;

            if (null != doc)
            {
                utility = XmlUtil.getXmlForTag(doc, prefix + Options390.BIND_OPTIONS.ToString());
            }
            if (null != utility && 0 < utility.Length)
            {
                parameter.Value = utility;
            }
            else
            {
                parameter.Value = "";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 7, (string)parameter.Value);

            // PARM8 IN RUN_OPTS
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 225;
            parameter.Direction = System.Data.ParameterDirection.Input;

            if (null != doc)
            {
                utility = XmlUtil.getXmlForTag(doc, prefix + Options390.RUN_OPTIONS.ToString());
            }
            if (null != utility && 0 < utility.Length)
            {
                parameter.Value = utility;
            }
            else
            {
                parameter.Value = "";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 6, (string)parameter.Value);

            // PARM9 IN CREATEPROC FRAGMENT
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 32672;
            parameter.Direction = System.Data.ParameterDirection.Input;
            if (null == aux)
            {
                aux = "";
            }
            parameter.Value = aux;
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 5, (string)parameter.Value);

            // PARM10 IN Result set indicator
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 80;
            parameter.Direction = System.Data.ParameterDirection.Input;
            parameter.Value = "";
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 4, (string)parameter.Value);

            // PARM11 IN OWNER/AUTHID
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 8;
            parameter.Direction = System.Data.ParameterDirection.Input;
            // The owner is resolved in this order: the connection's BuildOwner option, then the
            // BUILD_OWNER element's text in the config, then the user name, then an empty string.
            // The connection option takes precedence over the project config.
            XmlNode ownerNode = (null != doc) ? doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER") : null;
            if (null != dataConnZ.Options.BuildOwner && 0 != dataConnZ.Options.BuildOwner.Length)
            {
                parameter.Value = dataConnZ.Options.BuildOwner;
            }
            else if (null != ownerNode && ownerNode.FirstChild != null)
            {
                parameter.Value = ownerNode.FirstChild.Value;
            }
            else if (null != dataConnZ.UserName && 0 != dataConnZ.UserName.Length)
            {
                parameter.Value = dataConnZ.UserName;
            }
            else
            {
                parameter.Value = "";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 3, (string)parameter.Value);

            // PARM12 IN PARM12 IN qualifier for running BIND
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 18;
            parameter.Direction = System.Data.ParameterDirection.Input;

            if (null != doc)
            {
                utility = XmlUtil.getXmlForTag(doc, prefix + Options390.BUILD_UTILITY.ToString());
            }
            if (null != utility && 0 < utility.Length)
            {
                parameter.Value = utility;
            }
            else
            {
                parameter.Value = "SYSPROC.DSNTPSMP";
            }
            pColl.Add(parameter);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, (string)parameter.Value);
            VsaiDB2Trace.FncData(674, 2, (string)parameter.Value);

            // PARM13 OUT MESSAGE
            parameter = new IBM.Data.DB2.DB2Parameter();
            parameter.DB2Type = IBM.Data.DB2.DB2Type.VarChar;
            parameter.Size = 225;
            parameter.Direction = System.Data.ParameterDirection.Output;
            pColl.Add(parameter);

            vsCmd.DbCommandInst.CommandText = call_stmt.ToString();

            // A DataSet is produced only in execute mode. Otherwise the call is validated, the
            // text is appended to SQLValidateResult, and null is returned.
            if (VSDbCommandInstOption.Execute == this.vsDbCommandInstOption)
            {
                DataTable dataTable = vsCmd.GetDataTable();
                // A table that is not already in a DataSet is wrapped in a new one. Callers can
                // then always use GetXml on the result.
                if (null == dataTable.DataSet)
                {
                    retDataSet = new DataSet();
                    retDataSet.Tables.Add(dataTable);
                }
                else
                {
                    retDataSet = dataTable.DataSet;
                }
                if (null != retDataSet)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, retDataSet.GetXml());
                    VsaiDB2Trace.FncData(674, 1, retDataSet.GetXml());
                }
            }
            else
            {
                if (null == this.SQLValidateResult)
                {
                    this.SQLValidateResult = new System.Text.StringBuilder();
                }
                this.SQLValidateResult.Append(vsCmd.ValidateSQL());
            }
            if (null != retDataSet)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceError, retDataSet.GetXml());
                VsaiDB2Trace.FncData(674, 1, retDataSet.GetXml());
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATA).TraceInfo);
            return retDataSet;
        }
        #region Constructor
        public VSConnectionZv9()
            : base()
        {
        }
        #endregion

        #region Initialize functions
        /// <summary>
        /// Initialize the instance
        /// </summary>
        /// <param name="vsProvider">owning VSProvider instance</param>
        /// <param name="dbConnection">underlying database connection</param>
        public override void InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);
            // These providers are replaced only after base initialization, so the version-specific
            // ones win over whatever the base set.
            indexObjectProvider = new IndexZv9(this);
            procFolderProvider = new ProcedureZv9(this);
            tablesFolderProvider = new TableZv9(this);

            // DataConn is replaced after base initialization. executeSQL390 casts it to DataConnZ
            // for the owner and user name.
            base.DataConn = new DataConnZ(this, "DB2", "09.01.0005");

            #region Specific Features
            // Each feature is enabled only if the connected server reports it, so the same class
            // can expose different capabilities per server.
            if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)this.DbConnectionInst, ProviderFeature.ZOS_IdentityCache.ToString().ToUpperInvariant()))
            {
                base.ListOfFeatures.SetFeature(ProviderFeature.Data_IdentityColumn, SupportEnum.enumSupported);
            }
            if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)this.DbConnectionInst, ProviderFeature.ZOS_ExternalRoutes.ToString().ToUpperInvariant()))
            {
                base.ListOfFeatures.SetFeature(ProviderFeature.Routine_ExternalRoutes, SupportEnum.enumSupported);
            }
            if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)this.DbConnectionInst, ProviderFeature.ZOS_ExternalSecurity.ToString().ToUpperInvariant()))
            {
                base.ListOfFeatures.SetFeature(ProviderFeature.Security_ExternalSecurity, SupportEnum.enumSupported);
                base.ListOfFeatures.SetFeature(ProviderFeature.Security_ExternalSecExternalUser, SupportEnum.enumSupported);
                base.ListOfFeatures.SetFeature(ProviderFeature.Security_ExternalSecDB2User, SupportEnum.enumSupported);
            }

            if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)this.DbConnectionInst, ProviderFeature.ZOS_GenerateUnicode.ToString().ToUpperInvariant()))
            {
                // Data type entries are added, not set, so they depend on ListOfDataTypeFeatures
                // not already holding these keys.
                ListOfDataTypeFeatures.Add("DECFLOAT", SupportEnum.enumSupported);
            }
            if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)this.DbConnectionInst, ProviderFeature.ZOS_ExternalSecurity.ToString().ToUpperInvariant()))
            {
                ListOfDataTypeFeatures.Add("XML", SupportEnum.enumSupported);
            }
            if (VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)this.DbConnectionInst, ProviderFeature.ZOS_BinaryDataTypes.ToString().ToUpperInvariant()))
            {
                ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_BINARY, SupportEnum.enumSupported);
                ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_VARBINARY, SupportEnum.enumSupported);
            }
            #endregion
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo);
        }
        /// <summary>
        /// No session commands are produced, so both out commands are always null. The debug
        /// session is identified only through client information on the connection.
        /// </summary>
        public override void InitializeDebug(int sessionID, out VSCommand setSessionCommand, out VSCommand cleanupSessionCommand,
            out string daemonHost, out ushort daemonPort)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo);
            daemonHost = null;
            daemonPort = 0;
            setSessionCommand = null;
            cleanupSessionCommand = null;
            // Get the daemon host
            if (!UserSettingsUtil.getDebugDaemonHost(out daemonHost))
            {
                // Stored user settings take precedence, and the defaults apply only when a setting
                // cannot be read.
                daemonHost = DebuggingSettings.DefaultDaemonHost;
            }
            // Get the daemon port
            if (!UserSettingsUtil.getDebugDaemonPort(out daemonPort))
            {
                daemonPort = DebuggingSettings.DefaultDaemonPort;
            }
            // set appInfo
            String applicationInformation = "DB2DEBUGD-" + daemonHost + ":" + daemonPort;
            String workstation = "SESSION-" + sessionID;
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo, "applicationInformation=" + applicationInformation);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo, "workstation=" + workstation);
            VsaiDB2Trace.FncData(673, 1, "applicationInformation=" + applicationInformation);
            VsaiDB2Trace.FncData(673, 2, "workstation=" + workstation);
            ((IBM.Data.DB2.DB2Connection)this.DbConnectionInst).ClientApplicationInformation = applicationInformation;
            ((IBM.Data.DB2.DB2Connection)this.DbConnectionInst).ClientWorkStation = workstation;
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo);
        }

        /// <summary>
        /// Initializes specific features for zSeries
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();

            // These settings run after the base list, so they override any base value for the same
            // feature.
            base.ListOfFeatures.SetFeature(ProviderFeature.Database_RequiresLookup, SupportEnum.enumSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.Instances_DomainInstance, SupportEnum.enumSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.Instances_Locales, SupportEnum.enumSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.Instances_CharacterSets, SupportEnum.enumSupported);

            base.ListOfFeatures.SetFeature(ProviderFeature.Data_ChangeWellPreserved, SupportEnum.enumNotSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.Data_EBCDICInputMask, SupportEnum.enumNotSupported);


            base.ListOfFeatures.SetFeature(ProviderFeature.Tables_IndexPriviledge, SupportEnum.enumNotSupported);

            base.ListOfFeatures.SetFeature(ProviderFeature.Routine_IsDeterministicPropertyOptional, SupportEnum.enumSupported);

            base.ListOfFeatures.SetFeature(ProviderFeature.Security_OptionalSecCDDB2UserId, SupportEnum.enumSupported);

            base.ListOfFeatures.SetFeature(ProviderFeature.Data_TruncateTable, SupportEnum.enumSupported);
        }
        ///<summary>
        /// Initializes InitializeFeatureList
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo);
            base.InitializeFeatureList();

            #region Build Equivalent Types

            // Each key maps to the types it may be treated as equivalent to, itself included. The
            // mapping is one-directional. For example, SMALLINIT maps to INTEGER, DECIMAL and
            // FLOAT, but FLOAT maps only to itself.
            List<String> lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_SMALLINIT);
            lstTmp.Add(VSDataType.SQL_TYPE_INTEGER);
            lstTmp.Add(VSDataType.SQL_TYPE_DECIMAL);
            lstTmp.Add(VSDataType.SQL_TYPE_FLOAT);
            // ContainsKey guards keep any entry the base already registered, so these lists never
            // replace it.
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_SMALLINIT))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, lstTmp);
            }

            lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_INTEGER);
            lstTmp.Add(VSDataType.SQL_TYPE_DECIMAL);
            lstTmp.Add(VSDataType.SQL_TYPE_FLOAT);
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_INTEGER))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_INTEGER, lstTmp);
            }

            lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_SMALLINIT);
            lstTmp.Add(VSDataType.SQL_TYPE_INTEGER);
            lstTmp.Add(VSDataType.SQL_TYPE_DECIMAL);
            lstTmp.Add(VSDataType.SQL_TYPE_FLOAT);
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_DECIMAL))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_DECIMAL, lstTmp);
            }

            lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_FLOAT);
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_FLOAT))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_FLOAT, lstTmp);
            }

            lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_VARCHAR);
            lstTmp.Add(VSDataType.SQL_TYPE_CHAR);
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARCHAR))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARCHAR, lstTmp);
            }

            lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_VARCHAR);
            lstTmp.Add(VSDataType.SQL_TYPE_CHAR);
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_CHAR))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_CHAR, lstTmp);
            }

            lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_GRAPHIC);
            lstTmp.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_GRAPHIC))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, lstTmp);
            }

            lstTmp = new List<String>();
            lstTmp.Add(VSDataType.SQL_TYPE_GRAPHIC);
            lstTmp.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
            if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARGRAPHIC))
            {
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, lstTmp);
            }
            #endregion
            // Any exception from adding BIGINT is ignored, so feature initialization still
            // completes and the trace exit runs.
            try
            {
                ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_BIGINT, SupportEnum.enumSupported);
            }
            catch
            {
            }
            // The trace exit pairs with the enter above and is reached on every path, because the
            // only throwing call is guarded.
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.UDB).TraceInfo);
        }
        #endregion
    }
}
