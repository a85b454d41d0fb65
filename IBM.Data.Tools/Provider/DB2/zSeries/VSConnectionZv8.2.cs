/*
 * Runs scripts and commands for a z/OS version 8 connection, and sends CREATE and DROP PROCEDURE
 * statements to a build-utility stored procedure instead of running them directly. The
 * ExecuteScript overloads copy the OS390OPTIONS element of the connection's configuration XML into
 * a CONFIG document that travels with the script. ExecuteCommand probes the utility once, parses
 * the statement with ParseSQLToExtractProcname, then passes it through handleExternalCall to
 * executeSQL390, which loads thirteen parameters onto the same command and calls the utility;
 * checkIfExternalCall then judges the return code left in the last parameter, and validateBUdata
 * turns a rejected result into an exception message. The shared VSCommand has its text and
 * parameters overwritten by these calls and by handleWLMRefresh. The remaining members set debug
 * session information on the DB2Connection, adjust feature flags and add data-type equivalences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using IBM.Data.DB2;

using IBM.Data.Tools;
using IBM.Data.Tools.Extension;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// InitializeConnection replaces DataConn with a DataConnZ, and executeSQL390 casts DataConn
    /// back to DataConnZ, so InitializeConnection must run before any build call.
    /// </summary>
    public class VSConnectionZv8:VSConnectionZ
    {
        /// <summary>
        /// Pulls the OS390OPTIONS element out of the connection's configuration XML and wraps a
        /// copy of it in a fresh CONFIG document, which becomes the configuration for the
        /// three-argument overload. When the configuration is empty or has no OS390OPTIONS element,
        /// nothing runs: an empty list comes back and errorMessage stays null. Any exception, from
        /// parsing or from the run, is returned as errorMessage rather than thrown.
        /// </summary>
        public override ArrayList ExecuteScript(string script, VSTransactionOption transactionOption, out string errorMessage)
        {
            errorMessage = null;
            ArrayList result = new ArrayList();
            try
            {
                string config = GetXml();
                if (config != null && config.Length > 0)
                {
                    XmlDocument config_doc = new XmlDocument();
                    config_doc.LoadXml(config);
                    XmlNode opt390Node = config_doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                    if (opt390Node != null)
                    {
                        XmlDocument doc = new XmlDocument();
                        XmlDeclaration xmlDecl = doc.CreateXmlDeclaration("1.0", "UTF-16", "");
                        if (xmlDecl != null)
                        {
                            doc.AppendChild(xmlDecl);
                            // CONFIG becomes the root and OS390OPTIONS goes under it, which gives
                            // the CONFIG/OS390OPTIONS/... paths that executeSQL390 reads.
                            XmlNode CONFIGNode = doc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                            doc.AppendChild(CONFIGNode);
                            // A node that belongs to config_doc cannot be appended to doc
                            // directly, so it is imported first; deep set to true copies the whole
                            // options subtree.
                            XmlNode importNode = doc.ImportNode(opt390Node, true);
                            if (importNode != null)
                            {
                                doc.DocumentElement.AppendChild(importNode);
                                try
                                {
                                    result = ExecuteScript(script, doc.OuterXml, out errorMessage);
                                }
                                catch (System.Exception e2)
                                {
                                    errorMessage = e2.Message;
                                }
                            }
                        }
                        else
                            result = base.ExecuteScript(script, transactionOption, out errorMessage);
                    }
                }
            }
            catch (System.Exception e1)
            {
                errorMessage = e1.Message;
            }
            return result;
        }

        protected override int ExecuteCommand(VSCommand vsCmd, String config)
        {
            // Without OS390OPTIONS in the configuration, the command runs as is, and it must have
            // non-empty text or an ArgumentException is raised.
            if (!config.Contains("OS390OPTIONS"))
            {
                if (vsCmd != null &&
                    vsCmd.DbCommandInst.CommandText != null &&
                    vsCmd.DbCommandInst.CommandText.Length > 0)
                    return vsCmd.ExecuteCommand();

                throw new ArgumentException("ExecuteCommand");
            }

            DataSet counts = null;
            Boolean bExternalCall = false;

            String strCall = vsCmd.DbCommandInst.CommandText; 
            Boolean bSession = false;

            // Works on a copy because ParseSQLToExtractProcname cuts its ref argument down to the
            // procedure name, while strCall must keep the full statement that is later sent as the
            // procedure source.
            String StrCallModified = string.Copy(strCall);
            SPBuildOptions buildOptions = SPBuildOptions.NONE;
            // Anything other than CREATE PROCEDURE, DROP PROCEDURE or a bare PROCEDURE statement
            // returns -1 without touching the server.
            if (!this.ParseSQLToExtractProcname(ref StrCallModified, ref buildOptions))
                return -1; // application attempting to execute stored procedure or some other stmt type and not proc

            // bTestForBuildUtility persists across calls. While it is true, the first eligible
            // command probes the build utility with a QUERYLEVEL request that carries no SQL and
            // no procedure name. The flag is cleared only when the probe's return code is
            // accepted, so a failed probe is tried again on the next command.
            if (bTestForBuildUtility)
            {
                XmlDocument config_doc = new XmlDocument();
                config_doc.LoadXml(config);

                counts = executeSQL390(vsCmd, null, null, config_doc, SPBuildOptions.QUERYLEVEL);

                bExternalCall = checkIfExternalCall(vsCmd);

                // A rejected probe throws, with the result set's XML as the message, or a generic
                // error when no result came back; the statement itself is never sent.
                if (!bExternalCall)
                {
                    if (counts == null)
                        throw new Exception(CNLS.loadString("GeneralError"));

                    throw new Exception(counts.GetXml());
                }

                bTestForBuildUtility = false;

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, bTestForBuildUtility.ToString());
            }

            counts = null;

            // handleExternalCall parses the statement again, picks BUILD, BUILD_DEBUG or DESTROY
            // and calls the build utility; counts receives the utility's result set.
            bExternalCall = handleExternalCall(vsCmd, strCall, config, out counts, ref bSession);

            // Only a rejected return code that comes with a result set raises here, with the
            // message validateBUdata builds from the rows, else the set's XML; when counts is null
            // the method falls through and still returns 0.
            if (!bExternalCall && counts != null)
            {
                String errMessage;
                errMessage = validateBUdata(counts);

                if (!String.IsNullOrEmpty(errMessage))
                    throw new Exception(errMessage);

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, counts.GetXml());
                throw new Exception(counts.GetXml());
            }

            // 0 comes back both for accepted calls and for calls that were rejected without a
            // result set.
            return 0;
        }

        /// <summary>
        /// Merges the connection's OS390OPTIONS into the caller's configuration, then runs the
        /// script synchronously through a TaskExecuteScript and returns its text result. A null or
        /// empty script throws ArgumentException from outside the try. Any exception inside the try
        /// is swallowed and null is returned.
        /// </summary>
        public override String ExecuteScript(String script, string config)
        {
            String scriptresults = null;

            if( script != null )
            {
                if( script.Length > 0 )
                {
                    // When the connection has no OS390OPTIONS element, the caller's configuration
                    // is used unchanged.
                    string configToUse = config;			
                    try
                    {	
                        String origXml = GetXml();
                        if (origXml != null && origXml.Length > 0)
                        {
                            XmlDocument config_doc = new XmlDocument();
                            config_doc.LoadXml(origXml);
                            XmlNode opt390Node = config_doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                            if (opt390Node != null)
                            {
                                XmlDocument doc = new XmlDocument();
                                XmlDeclaration xmlDecl = doc.CreateXmlDeclaration("1.0", "UTF-16", "");
                                if (xmlDecl != null)
                                {
                                    doc.AppendChild(xmlDecl);
                                    XmlNode CONFIGNode = doc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                                    doc.AppendChild(CONFIGNode);
                                    XmlNode importNode = doc.ImportNode(opt390Node, true);
                                    if (importNode != null)
                                    {
                                        doc.DocumentElement.AppendChild(importNode);
                                        // find <CONFIG> and strip off
                                        String strScript = null;
                                        int iStart;
                                        // The serialized document reads "<?xml
                                        // ...?><CONFIG><OS390OPTIONS>…</OS390OPTIONS></CONFIG>".
                                        // Since 8 is the length of "<CONFIG>", strScript is
                                        // everything after the opening tag, closing tag included.
                                        iStart = doc.OuterXml.IndexOf("<CONFIG>");
                                        if (iStart >= 0)
                                        {
                                            strScript = doc.OuterXml.Substring(iStart + 8, doc.OuterXml.Length - iStart - 8);
                                            // Splices strScript in place of the caller's last
                                            // closing tag, so config "<CONFIG><X/></CONFIG>"
                                            // becomes
                                            // "<CONFIG><X/><OS390OPTIONS>…</OS390OPTIONS></CONFIG>".
                                            // A config without "</CONFIG>" makes LastIndexOf
                                            // return -1 and Substring throw, and the catch below
                                            // absorbs that.
                                            configToUse = config.Substring(0, config.LastIndexOf("</CONFIG>")) + strScript;
                                        }
                                    }
                                }
                            }
                        }

						TaskServerDataAccess taskDataAccess = new TaskServerDataAccess();
						
						// The task is created with this connection, so the script runs over it; a
						// task that is not a TaskExecuteScript leaves scriptresults null.
						TaskExecuteScript executeScriptTask = 
							taskDataAccess.createTaskExecuteScript(script, configToUse, 
							VSServiceProvider.TaskManagerInst, this) as TaskExecuteScript;
						
						if (executeScriptTask != null)
						{	
							// RunSync blocks until the script finishes and hands back its output
							// text through scriptresults.
							executeScriptTask.RunSync(out scriptresults);					
						}
					}
					catch (System.Exception)
					{
					}
				}
				else
					throw new ArgumentException("ExecuteScript");
				
			}
			else
				throw new ArgumentException("ExecuteScript");
			
			return scriptresults;
		}

        /// <summary>
        /// Wraps the options the same way as the list-returning overload, but returns the text
        /// result of the two-argument overload. It returns null when there is no configuration or
        /// no OS390OPTIONS element; a null declaration sends a null configuration instead.
        /// </summary>
        public override String ExecuteScript(String script)
        {
            String config = GetXml();

            if ((config != null) && (config.Length > 0))
            {
                XmlDocument config_doc = new XmlDocument();
                config_doc.LoadXml(config);
                XmlNode opt390Node = config_doc.DocumentElement.SelectSingleNode("OS390OPTIONS");

                if (opt390Node != null)
                {
                    XmlDocument doc = new XmlDocument();
                    XmlDeclaration xmlDecl = doc.CreateXmlDeclaration("1.0", "UTF-16", "");

                    if (xmlDecl != null)
                    {
                        doc.AppendChild(xmlDecl);
                        XmlNode CONFIGNode = doc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                        doc.AppendChild(CONFIGNode);
                        XmlNode importNode = doc.ImportNode(opt390Node, true);

                        if (importNode != null)
                        {
                            doc.DocumentElement.AppendChild(importNode);
                            return ExecuteScript(script, doc.OuterXml);
                        }
                    }
                    else
                        return ExecuteScript(script, (String)null);
                }
            }

            return null;
        }

        /// <summary>
        /// Turns the build utility's result set into one message. Each child of the root element,
        /// one per result row, adds its own name and " : ", then each of its child values on a
        /// separate line: a row &lt;T&gt;&lt;A&gt;x&lt;/A&gt;&lt;B&gt;y&lt;/B&gt;&lt;/T&gt; gives
        /// "T : x\r\ny\r\n". An element named RedirDDName with empty text resets that row's text,
        /// which drops what was collected before it, and later values are still appended.
        /// </summary>
        private String validateBUdata(DataSet scriptResult)
        {
            String errMessage = null;

            if (scriptResult != null)
            {
                XmlDocument doc = new XmlDocument();
                if (xml.LoadXml(scriptResult.GetXml(), out doc))
                {
                    XmlNodeList parentNodes = doc.DocumentElement.ChildNodes;  // Diag Set Node
                    if (parentNodes != null)
                    {
                        // ChildNodes is never null, so whenever the XML loads the message holds at
                        // least this header line, and ExecuteCommand throws with it.
                        errMessage = CNLS.loadString("SeeErrorDetails") + "\r\n";

                        foreach (XmlNode parentNode in parentNodes)
                        {
                            if (parentNode != null)
                            {
                                string tmp = parentNode.Name + " : ";

                                foreach (XmlNode node in parentNode)
                                {
                                    if (node != null)
                                    {
                                        if ((String.Compare(CacheElem.RedirDDName.ToString(), node.Name) == 0) &&
                                            (String.IsNullOrEmpty(node.InnerText)))
                                            tmp = "";
                                        else
                                            tmp = tmp + node.InnerText + "\r\n";
                                    }
                                }

                                // A row whose text ended up empty adds nothing to the message.
                                if (!String.IsNullOrEmpty(tmp))
                                    errMessage += tmp;
                            }
                        }
                    }
                }
            }

            return errMessage;
        }

        /// <summary>
        /// Decides whether a statement is CREATE PROCEDURE, DROP PROCEDURE or a bare PROCEDURE
        /// statement, and cuts the ref string down to the procedure name. It sets buildOptions to
        /// BUILD or DESTROY and leaves it unchanged otherwise. Keywords match case-insensitively
        /// and are split only on spaces. Trace: "CREATE PROCEDURE S.P1 (IN X INT)" sets BUILD,
        /// leaves "PROCEDURE S.P1 (IN X INT)", then "S.P1 (IN X INT)"; the first space at index 4
        /// gives "S.P1" and true. Any exception returns false.
        /// </summary>
        private bool ParseSQLToExtractProcname(ref String StrCallModified, ref SPBuildOptions buildOptions)
        {
            char[] spaceDelimiter = { ' ' };
            String[] words = null;
            bool bRetVal = false;

            try
            {
                if (String.IsNullOrEmpty(StrCallModified))
                    return false;

                StrCallModified = StrCallModified.Trim();
                if (StrCallModified.Length == 0)
                    return false;

                words = StrCallModified.Split(spaceDelimiter, 2);
                if (words.Length > 0 && !String.IsNullOrEmpty(words[0]))
                {
                    if (String.Compare(words[0], "CREATE", true) == 0)
                    {
                        buildOptions = SPBuildOptions.BUILD;
                        // The remainder keeps its leading space, which the Trim below removes.
                        StrCallModified = StrCallModified.Substring("CREATE".Length);
                    }
                    else if (String.Compare(words[0], "DROP", true) == 0)
                    {
                        StrCallModified = StrCallModified.Substring("DROP".Length).Trim();
                        // A bare "DROP" leaves an empty string, which the next check turns into
                        // false.
                        if (StrCallModified.Length > 0)
                            buildOptions = SPBuildOptions.DESTROY;
                    }
                }

                if (StrCallModified.Length == 0)
                    return false;

                StrCallModified = StrCallModified.Trim();
                if (StrCallModified.Length == 0)
                    return false;

                words = StrCallModified.Split(spaceDelimiter, 2);
                if (words.Length == 0 || String.IsNullOrEmpty(words[0]))
                    return false;

                // A statement whose next word is not PROCEDURE, such as CREATE TABLE or CALL, is
                // rejected here.
                if (String.Compare(words[0], "PROCEDURE", true) != 0)
                    return false;

                StrCallModified = StrCallModified.Substring("PROCEDURE".Length).Trim();
                if (StrCallModified.Length == 0)
                    return false;

                // The name ends at the first space, newline or opening parenthesis, so "P1(X INT)"
                // gives index 2 and the name "P1".
                int index = StrCallModified.IndexOfAny(new char[3] { ' ', '\n', '(' });
                // With no delimiter the index is -1 and the whole remainder is the name, as in
                // "DROP PROCEDURE S.P1", which gives "S.P1".
                if (index <= 0)
                    return true;

                StrCallModified = StrCallModified.Substring(0, index).Trim();
                if (StrCallModified.Length > 0)
                    bRetVal = true;
            }
            catch
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Reads the build utility's return code from the thirteenth parameter (index 12), which
        /// executeSQL390 declares as output. The call counts as accepted for 0, 4 or any value from
        /// 1.15 to 1.21 inclusive. Any parameter count other than 13 throws a generic error, and a
        /// null command throws ArgumentNullException; the trace exit runs in the finally block
        /// either way.
        /// </summary>
        bool checkIfExternalCall(VSCommand vsCmd)
        {
            TraceSwitch ts = VSTrace.GetTraceSwitch( VSComponent.ProviderDB2);

            VSTrace.EnterIf(ts != null && ts.TraceInfo);
            try
            {
                if (vsCmd != null)
                {
                    if (vsCmd.DbCommandInst.Parameters.Count == 13)
                    {
                        // The output parameter is a VarChar, so it goes through Convert.ToDecimal;
                        // decimal comparison keeps bounds such as 1.15 exact.
                        decimal RetCode = System.Convert.ToDecimal(vsCmd.DbCommandInst.Parameters[12].Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (RetCode == 4)
                            return true;
                        if (RetCode == 0)
                            return true;
                        if ((RetCode >= 1.15m) && (RetCode <= 1.21m))
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        VSTrace.WriteLineIf(ts != null && ts.TraceError, String.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                        throw new Exception(CNLS.loadString("GeneralError"));
                    }
                }
                else
                {
                    VSTrace.WriteLineIf(ts != null && ts.TraceError, "vsCmd == null");
                    throw new ArgumentNullException("vsCmd");
                }
            }
            finally
            {
                VSTrace.ExitIf(ts != null && ts.TraceInfo);
            }
        }

        /// <summary>
        /// Calls SYSPROC.WLM_REFRESH for the named environment on the given command, replacing its
        /// text and parameters, which stay set afterwards. errMessage starts empty. When the table
        /// named OUTPUT has a row, it gains a space followed by that row's OUTPUT column.
        /// </summary>
        public override void handleWLMRefresh(VSCommand vsCmd, String wlmEnvName, out String errMessage)
        {
            errMessage = "";

            //Refresh WLM
            vsCmd.DbCommandInst.CommandText = "SYSPROC.WLM_REFRESH";
            CommandType cmdType = vsCmd.DbCommandInst.CommandType;
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            // Parameters are rebuilt from scratch in positional order: environment name, a
            // four-space value, then a message output and an integer output.
            vsCmd.DbCommandInst.Parameters.Clear();
            DB2Parameter param = new DB2Parameter();

            param.DB2Type = DB2Type.VarChar;
            param.Direction = ParameterDirection.Input;
            param.Value = wlmEnvName;
            param.Size = 32;

            vsCmd.DbCommandInst.Parameters.Add(param);

            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 4;
            param.Direction = ParameterDirection.Input;
            param.Value = "    ";

            vsCmd.DbCommandInst.Parameters.Add(param);

            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 120;
            param.Direction = ParameterDirection.Output;

            vsCmd.DbCommandInst.Parameters.Add(param);

            param = new DB2Parameter();
            param.DB2Type = DB2Type.Integer;
            param.Direction = ParameterDirection.Output;

            vsCmd.DbCommandInst.Parameters.Add(param);

            // GetDataTable runs the call. A table that is not already in a DataSet is wrapped in a
            // new one, so the lookup by table name below works either way.
            DataTable dt = vsCmd.GetDataTable();
            DataSet ds = null;


            if (dt.DataSet != null)
                ds = dt.DataSet;
            else
            {
                ds = new DataSet();
                ds.Tables.Add(dt);
            }

            if (ds != null)
            {
                if (ds.Tables.Count > 0 && ds.Tables["OUTPUT"] != null)
                {
                    if (ds.Tables["OUTPUT"].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables["OUTPUT"].Rows[0];

                        if (dr["OUTPUT"] != null && dr["OUTPUT"] != DBNull.Value)
                        {
                            errMessage = errMessage + " " + (String)dr["OUTPUT"];
                        }
                    }
                }
            }

            vsCmd.DbCommandInst.CommandType = cmdType;
        }

        /// <summary>
        /// Parses strCall, and when it is a procedure statement passes the statement, the extracted
        /// name and the chosen build option to the six-argument overload. Debug mode in the
        /// configuration turns BUILD into BUILD_DEBUG and leaves DESTROY alone. bSession becomes
        /// true only when the return code is accepted. A null or empty strCall or config returns
        /// false with retval null.
        /// </summary>
        bool handleExternalCall(VSCommand vsCmd, String strCall, String config, out DataSet retval, ref bool bSession)
        {
            bool bRetVal = false;
            bSession = false;
            retval = null;
            if (strCall != null)
            {
                if (strCall.Length > 0)
                {
                    if (config != null)
                    {
                        if (config.Length > 0)
                        {
                            SPBuildOptions buildOptions = SPBuildOptions.NONE;
                            String temp = strCall;
                            // temp is cut down to the procedure name, while strCall keeps the full
                            // text to send as source.
                            bRetVal = ParseSQLToExtractProcname(ref temp, ref buildOptions);

                            if (bRetVal)
                            {
                                if (isDebugMode(config))
                                {
                                    if (buildOptions == SPBuildOptions.BUILD)
                                        buildOptions = SPBuildOptions.BUILD_DEBUG;
                                }

                                bRetVal = handleExternalCall(vsCmd, strCall, temp, config, buildOptions, out retval);
                                if (bRetVal)
                                    bSession = true;
                            }
                        }
                    }
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Checks every string input for null or empty, loads config as XML, runs the build utility
        /// through executeSQL390 and judges the outcome from the return-code parameter left on
        /// vsCmd. Any empty input returns false with counts null, without calling the server.
        /// </summary>
        bool handleExternalCall(VSCommand vsCmd, String sql, String procName, String config, SPBuildOptions buildOptions, out DataSet counts)
        {
            bool retval = false;
            counts = null;
            if (sql != null)
            {
                if (sql.Length > 0)
                {
                    if (procName != null)
                    {
                        if (procName.Length > 0)
                        {
                            if (config != null)
                            {
                                if (config.Length > 0)
                                {
                                    XmlDocument doc = null;
                                    doc = new XmlDocument();
                                    doc.LoadXml(config);
                                    counts = executeSQL390(vsCmd, sql, procName, doc, buildOptions);
                                    retval = checkIfExternalCall(vsCmd);
                                }
                            }
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Calls the build utility with thirteen positional parameters: request, qualified
        /// procedure name, source, bind, compile, precompile, prelink and link options, an empty
        /// alter statement, an empty source data set name, build owner, utility name and an output
        /// return code. Option values come from CONFIG/OS390OPTIONS/... in doc, with empty strings
        /// where they are missing. The command's text and parameters are overwritten, and
        /// checkIfExternalCall must read the output from the same command afterwards.
        /// </summary>
        public DataSet executeSQL390(VSCommand vsCmd, string sql, string procName, XmlDocument doc, SPBuildOptions buildOptions)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2).TraceInfo);
            DataSet result = null;

            // Returns null without calling the server for NONE, for any request other than
            // QUERYLEVEL that has no procedure name, and for build requests that have no
            // configuration.
            if (buildOptions == SPBuildOptions.NONE)
                return result;

            if (buildOptions != SPBuildOptions.QUERYLEVEL && String.IsNullOrEmpty(procName))
                return result;

            bool bBuild = buildOptions == SPBuildOptions.BUILD ||
                          buildOptions == SPBuildOptions.REBUILD ||
                          buildOptions == SPBuildOptions.BUILD_DEBUG;

            if (bBuild && doc == null)
                return result;

            // InitializeConnection sets DataConn to a DataConnZ; con supplies the build owner and
            // user name below.
            DataConnZ con = base.DataConn as DataConnZ;

            String tag = CacheElem.CONFIG + "/" + Options390.OS390OPTIONS + "/";
            VSTrace.WriteLineIf( VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, tag);

            if (doc != null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, doc.OuterXml);
            }

            // Build utility name
            String value = null;
            if (doc != null)
            {
                value = xml.GetValue(doc, tag + Options390.BUILD_UTILITY);
            }

            // The utility to CALL comes from BUILD_UTILITY in the configuration, then from
            // ParsingUtil.parseBuildUtility, and finally defaults to SYSPROC.DSNTPSMP. The
            // thirteen markers must match the thirteen parameters added below, in order.
            String edit = "CALL ";

            if (!String.IsNullOrEmpty(value))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, value);
                edit += value;
            }
            else
            {
                if (!ParsingUtil.parseBuildUtility(ref value) || String.IsNullOrEmpty(value))
                    value = "SYSPROC.DSNTPSMP";
                edit += value;
            }

            edit += " (?,?,?,?,?,?,?,?,?,?,?,?,?)";
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, edit);

            DbParameterCollection parameters = vsCmd.DbCommandInst.Parameters;
            parameters.Clear();
            DB2Parameter param;

            // Function request
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 20;
            param.Direction = ParameterDirection.Input;
            param.Value = buildOptions.ToString();
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Procedure name
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 27;
            param.Direction = ParameterDirection.Input;
            // A dot after the first character means the name is already qualified. Otherwise the
            // build owner, or failing that the user name, is prefixed: procName "P1" with
            // BuildOwner "DEV" becomes "DEV.P1". If neither is set, the value is left unassigned.
            if (!String.IsNullOrEmpty(procName))
            {
                int dotPosition = 0;
                dotPosition = procName.IndexOf(".");

                if (dotPosition > 0)
                    param.Value = procName;
                else if (!String.IsNullOrEmpty(con.Options.BuildOwner))
                    param.Value = con.Options.BuildOwner + "." + procName;
                else if (!String.IsNullOrEmpty(con.UserName))
                    param.Value = con.UserName + "." + procName;
            }
            else
                param.Value = "";

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);
            parameters.Add(param);

            // Procedure source
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 32672;
            param.Direction = ParameterDirection.Input;
            // Only build requests send the statement text as source; DESTROY and QUERYLEVEL send
            // an empty string.
            if (bBuild)
                param.Value = sql;
            else
                param.Value = "";
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Bind options
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 1024;
            param.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                // value is reused for every option lookup and is replaced only when doc is
                // present.
                value = xml.GetValue(doc, tag + Options390.BIND_OPTIONS);
            }
            param.Value = String.IsNullOrEmpty(value) ? "" : value;
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Compile options
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 225;
            param.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                value = xml.GetValue(doc, tag + Options390.COMPILE_OPTIONS);
            }
            param.Value = String.IsNullOrEmpty(value) ? "" : value;
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Precompile options
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 225;
            param.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                value = xml.GetValue(doc, tag + Options390.PRECOMPILE_OPTIONS);
            }
            param.Value = String.IsNullOrEmpty(value) ? "" : value;
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Prelink options
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 225;
            param.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                value = xml.GetValue(doc, tag + Options390.PRELINK_OPTIONS);
            }
            param.Value = String.IsNullOrEmpty(value) ? "" : value;
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Link options
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 225;
            param.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                value = xml.GetValue(doc, tag + Options390.LINK_OPTIONS);
            }
            param.Value = String.IsNullOrEmpty(value) ? "" : value;
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Alter statement
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 32672;
            param.Direction = ParameterDirection.Input;
            param.Value = "";
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Source data set name
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 80;
            param.Direction = ParameterDirection.Input;
            param.Value = "";
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Build owner
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 8;
            param.Direction = ParameterDirection.Input;
            // The build owner falls back from the connection option to the text of the BUILD_OWNER
            // element, then to the user name, then to an empty string.
            if (!String.IsNullOrEmpty(con.Options.BuildOwner))
                param.Value = con.Options.BuildOwner;
            else if (doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER") != null &&
                     doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild != null)
                param.Value = doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild.Value;
            else if (!String.IsNullOrEmpty(con.UserName))
                param.Value = con.UserName;
            else
                param.Value = "";
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Build utility
            param = new DB2Parameter();
            param.DB2Type = DB2Type.VarChar;
            param.Size = 18;
            param.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                value = xml.GetValue(doc, tag + Options390.BUILD_UTILITY);
            }
            // The utility name is sent again as a parameter, with the same SYSPROC.DSNTPSMP
            // default.
            param.Value = String.IsNullOrEmpty(value) ? "SYSPROC.DSNTPSMP" : value;
            parameters.Add(param);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, (string)param.Value);

            // Return code
            param = new DB2Parameter();
            // Index 12: the return code that checkIfExternalCall converts and tests.
            param.DB2Type = DB2Type.VarChar;
            param.Size = 225;
            param.Direction = ParameterDirection.Output;
            parameters.Add(param);

            vsCmd.DbCommandInst.CommandText = edit;
            // Runs the CALL; a lone table is wrapped in a new DataSet so callers always get a
            // DataSet.
            DataTable dt = vsCmd.GetDataTable();

            if (dt.DataSet != null)
                result = dt.DataSet;
            else
            {
                result = new DataSet();
                result.Tables.Add(dt);
            }

            if (result != null)
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceError, result.GetXml());

            VSTrace.ExitIf(VSTrace.GetTraceSwitch( VSComponent.DB2).TraceInfo);

            return result;
        }

        public VSConnectionZv8()
        {
        }

        /// <summary>
        /// Base initialization runs first. DataConn is then replaced with a DataConnZ that carries
        /// the provider name and the version string given here, and ProcedureZv8 serves the
        /// procedure folder.
        /// </summary>
        public override void InitializeConnection( VSProvider vsProvider, System.Data.Common.DbConnection dbConnection )
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo );
			base.InitializeConnection( vsProvider, dbConnection );
			base.DataConn = new DataConnZ( this, "DB2", "08.01.0005");

			procFolderProvider = new ProcedureZv8(this);

			VSTrace.ExitIf( VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo );
		}

        /// <summary>
        /// Debug sessions are set up through connection properties, not SQL commands, so both
        /// command outputs are null. The daemon host and port come from ParsingUtil and fall back
        /// to the DebuggingSettings defaults. With sessionID 7, the workstation becomes "SESSION-7"
        /// and the application information becomes "DB2DEBUGD-host:port". DbConnectionInst must be
        /// a DB2Connection, or the cast throws InvalidCastException.
        /// </summary>
        public override void InitializeDebug(int sessionID, out VSCommand setSessionCommand,
            out VSCommand cleanupSessionCommand,
         out String daemonHost, out System.UInt16 daemonPort)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(
                                                VSComponent.ProviderDB2).TraceInfo);
            // Provide default parameters so that we can
            // receive a "out" parameters
            daemonHost = null;
            daemonPort = (ushort)0;
            // nullify following for this provider
            setSessionCommand = null;
            cleanupSessionCommand = null;

            // Retrieve daemon host & port, falling back to the defaults
            if (ParsingUtil.parseString(ref daemonHost) == false)
                daemonHost = DebuggingSettings.DefaultDaemonHost;
            if (ParsingUtil.parseUShort(ref daemonPort) == false)
                daemonPort = DebuggingSettings.DefaultDaemonPort;

            // Build diagnostics information
            String appInfo = String.Format("DB2DEBUGD-{0}:{1}",
                daemonHost, daemonPort);
            String sesInfo =
                String.Format("SESSION-{0}", sessionID);

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                        VSComponent.ProviderDB2).TraceInfo,
                        String.Format("applicationInformation={0}", appInfo));
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(
                        VSComponent.ProviderDB2).TraceInfo,
                        String.Format("workstation={0}", sesInfo));

            DB2Connection dbconn = (DB2Connection)this.DbConnectionInst;
            dbconn.ClientApplicationInformation = appInfo;
            dbconn.ClientWorkStation = sesInfo;

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(
                                                VSComponent.ProviderDB2).TraceInfo);

        }

        /// <summary>
        /// Base features are registered first, and these settings then override them: table
        /// association, simple statement procedures, nested-procedure debugging and reverse
        /// engineering are off, while build-and-destroy and build-and-run are on.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            ListOfFeatures.SetFeature(ProviderFeature.DebugTableAssociation, SupportEnum.NO);
            ListOfFeatures.SetFeature(ProviderFeature.SimpleStatementProc, SupportEnum.NO);
            ListOfFeatures.SetFeature(ProviderFeature.DebugNestedProcedures, SupportEnum.NO);
            ListOfFeatures.SetFeature(ProviderFeature.DatabaseReverseEngineering, SupportEnum.NO);
            ListOfFeatures.SetFeature(ProviderFeature.BuildAndDestroy, SupportEnum.YES);
            ListOfFeatures.SetFeature(ProviderFeature.BuildAndRun, SupportEnum.YES);
        }

        /// <summary>
        /// Adds data-type equivalences after the base list. Each key is added only when absent, so
        /// entries the base already put in ListOfEquivalentTypes take precedence.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo);

            base.InitializeFeatureList();

            // Additional Data Conversions
            List<string> rulesSmallint = new List<string>();
            rulesSmallint.Add(VSDataType.SQL_TYPE_SMALLINIT);
            rulesSmallint.Add(VSDataType.SQL_TYPE_INTEGER);
            rulesSmallint.Add(VSDataType.SQL_TYPE_DECIMAL);
            rulesSmallint.Add(VSDataType.SQL_TYPE_FLOAT);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_SMALLINIT) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, rulesSmallint);

            List<string> rulesInteger = new List<string>();
            rulesInteger.Add(VSDataType.SQL_TYPE_INTEGER);
            rulesInteger.Add(VSDataType.SQL_TYPE_DECIMAL);
            rulesInteger.Add(VSDataType.SQL_TYPE_FLOAT);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_INTEGER) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_INTEGER, rulesInteger);

            List<string> rulesDecimal = new List<string>();
            rulesDecimal.Add(VSDataType.SQL_TYPE_SMALLINIT);
            rulesDecimal.Add(VSDataType.SQL_TYPE_INTEGER);
            rulesDecimal.Add(VSDataType.SQL_TYPE_DECIMAL);
            rulesDecimal.Add(VSDataType.SQL_TYPE_FLOAT);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_DECIMAL) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_DECIMAL, rulesDecimal);

            List<string> rulesFloat = new List<string>();
            rulesFloat.Add(VSDataType.SQL_TYPE_FLOAT);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_FLOAT) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_FLOAT, rulesFloat);

            // The character types pair VARCHAR with CHAR, and the graphic types pair GRAPHIC with
            // VARGRAPHIC, each in both directions.
            List<string> rulesVarchar = new List<string>();
            rulesVarchar.Add(VSDataType.SQL_TYPE_VARCHAR);
            rulesVarchar.Add(VSDataType.SQL_TYPE_CHAR);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARCHAR) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARCHAR, rulesVarchar);

            List<string> rulesChar = new List<string>();
            rulesChar.Add(VSDataType.SQL_TYPE_VARCHAR);
            rulesChar.Add(VSDataType.SQL_TYPE_CHAR);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_CHAR) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_CHAR, rulesChar);

            List<string> rulesGraphic = new List<string>();
            rulesGraphic.Add(VSDataType.SQL_TYPE_GRAPHIC);
            rulesGraphic.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_GRAPHIC) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, rulesGraphic);

            List<string> rulesVargraphic = new List<string>();
            rulesVargraphic.Add(VSDataType.SQL_TYPE_GRAPHIC);
            rulesVargraphic.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
            if (ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARGRAPHIC) == false)
                ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, rulesVargraphic);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo);

        }

        /// <summary>
        /// Returns a Zv8UnifiedDebuggerCommandBuilder only when the Debug feature is supported;
        /// otherwise callers get null and must handle it.
        /// </summary>
        public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            if (ListOfFeatures.IsFeatureSupported(ProviderFeature.Debug))
                return new Zv8UnifiedDebuggerCommandBuilder(this);
            return null;
        }
    }


}
