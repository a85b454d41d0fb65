/*
 * Extends the DB2 design-time connection for z/OS. Scripts and commands carry the connection's
 * OS390OPTIONS build options, and CREATE and DROP PROCEDURE statements go through the server's
 * build procedure instead of running directly. The script overloads take the OS390OPTIONS node
 * from the design-time connection XML, copy it into a new CONFIG document and pass that config on.
 * ExecuteCommand handles one statement with such a config: it parses the statement with
 * IsCreateDropProc and probes the build utility once through executeSQL390 with QUERYLEVEL. It
 * then calls BuildProcedure and RunBuildUtility, which run executeSQL390 again and judge the
 * result with IsBuildUtil9. The other members install the z/OS object providers, adjust the
 * feature and data type lists, refresh folders, map catalog type names and supply routine
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Diagnostics;
using IBM.Data.Tools.Utilities.Common;
using System.Resources;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.ModelExtension.Common;

using IBM.Data.Tools.Provider.DB2;
using System.Data.Common;
using System.Data;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using Xml = IBM.Data.Tools.db2vcxml;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    /// <summary>
    /// Relies on inherited state such as bTestForBuildUtility, the folder provider fields and
    /// DataConn. executeSQL390 casts DataConn to DataConnZ and reads its Options and UserName.
    /// </summary>
    public class VSConnectionZ : VSConnectionDB2
    {
        public VSConnectionZ()
        {
        }

        /// <summary>
        /// Runs a script with the connection's z/OS options and reports failures through
        /// errorMessage rather than throwing. If the design-time connection XML is empty or has no
        /// OS390OPTIONS node, nothing runs and an empty list comes back. transactionOption is used
        /// only on the fallback to the base implementation.
        /// </summary>
        public override ArrayList ExecuteScript(string script, VSTransactionOption transactionOption, out string errorMessage)
        {
            // A null errorMessage means no error. data starts as an empty list, so callers never
            // receive null.
            errorMessage = null;
            ArrayList data = new ArrayList();
            try
            {
                string strXml = GetXml();

                if (strXml != null && strXml.Length > 0)
                {
                    // create new config doc with the z/OS options node as the top node
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(strXml);
                    // OS390OPTIONS must be a direct child of the root element, because this
                    // relative path does not search deeper.
                    XmlNode osOptions = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                    if (null != osOptions)
                    {
                        XmlDocument newCfgDoc = null;
                        try
                        {
                            newCfgDoc = new XmlDocument();
                            XmlDeclaration dec = newCfgDoc.CreateXmlDeclaration("1.0", "UTF-16", "");
                            if (null != dec)
                            {
                                // The copy is rooted at CONFIG because executeSQL390 reads every
                                // option through paths that begin with CONFIG/OS390OPTIONS/.
                                newCfgDoc.AppendChild(dec);
                                // add config node
                                XmlNode cfg = newCfgDoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                                newCfgDoc.AppendChild(cfg);
                                // import z/OS options from connection config doc
                                XmlNode importedNode = newCfgDoc.ImportNode(osOptions, true);
                                if (null != importedNode)
                                {
                                    // The node appended here is the copy made by ImportNode with
                                    // deep set to true. Appending osOptions itself would throw,
                                    // because it belongs to a different XmlDocument.
                                    newCfgDoc.DocumentElement.AppendChild(importedNode);

                                    //Go execute the command
                                    data = ExecuteScript(script, newCfgDoc.OuterXml, out errorMessage);
                                }
                            }
                            else
                            {
                                data = base.ExecuteScript(script, transactionOption, out errorMessage);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while building the copy or inside the called overload
                            // becomes the error message, and data keeps whatever it held last.
                            errorMessage = ex.Message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures while reading or parsing the connection XML end here, for example an
                // XmlException from LoadXml on malformed XML.
                errorMessage = ex.Message;
            }
            return data;
        }

        /// <summary>
        /// Executes one statement. If the config text has no OS390OPTIONS, the command runs
        /// directly and its result is returned. Otherwise only CREATE or DROP PROCEDURE statements
        /// are handled, through the build utility, and any other statement returns -1 without
        /// running. Contains is a plain substring test, so the name appearing anywhere in config
        /// selects the build path. config must not be null, because Contains is called on it first.
        /// </summary>
        protected override int ExecuteCommand(VSCommand vsCmd, string config)
        {
            if (!config.Contains("OS390OPTIONS"))
            {
                if (vsCmd == null || vsCmd.DbCommandInst.CommandText == null || vsCmd.DbCommandInst.CommandText.Length == 0)
                {
                    // These argument checks apply only to the direct path. The build path reads
                    // the command text without them.
                    throw new ArgumentException("ExecuteCommand");
                }
                // execute sql the standard way
                return vsCmd.ExecuteCommand();
            }
            DataSet errorDataSet = null;
            bool bRunOLD = false;
            string sql = vsCmd.DbCommandInst.CommandText;
            bool bResult = false;
            // IsCreateDropProc rewrites its ref argument down to the procedure name, so it works
            // on this copy and sql keeps the full statement for BuildProcedure.
            string sTempSQL = string.Copy(sql);

            // check if input sql is CREATE/ DROP PROCEDURE command
            SPBuildOptions buildOptions = SPBuildOptions.NONE;
            // For example, "DROP PROCEDURE P1" passes and leaves sTempSQL as "P1", while "SELECT 1
            // FROM T" fails and returns -1. The build option found here is not passed on, because
            // BuildProcedure parses the statement again.
            if (!IsCreateDropProc(ref sTempSQL, ref buildOptions))
            {
                return -1;
            }
            // One-time probe: runs the build utility with QUERYLEVEL and no procedure, then checks
            // the value it left behind with IsBuildUtil9. A failed probe throws with the error
            // DataSet's XML, or with a general message if there was no DataSet. The flag then
            // stays set, so the next statement probes again.
            if (bTestForBuildUtility)
            {
                XmlDocument XMLDoc = null;
                XMLDoc = new XmlDocument();
                XMLDoc.LoadXml(config); // will throw if config contains errors

                // The probe passes null for sql and procName, which executeSQL390 accepts only for
                // QUERYLEVEL.
                errorDataSet = executeSQL390(vsCmd, null, null, XMLDoc, SPBuildOptions.QUERYLEVEL);
                bResult = IsBuildUtil9(vsCmd);

                if (!bResult)
                {
                    if (errorDataSet == null)
                    {
                        throw new Exception(CNLS.loadString("GeneralError"));
                    }
                    throw new Exception(errorDataSet.GetXml());
                }
                // The flag is cleared only after a successful probe, so later statements skip it.
                bTestForBuildUtility = false;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, bTestForBuildUtility.ToString());
            }

            // run the build utility for the create/drop proc
            errorDataSet = null;
            // BuildProcedure sets bRunOLD to true only when the build succeeded.
            bResult = BuildProcedure(vsCmd, sql, config, out errorDataSet, ref bRunOLD);
            // If the build fails without an error DataSet, nothing is thrown and 0 is still
            // returned; when the formatted message fails the Xml.f.b test, the DataSet's XML is
            // traced and thrown.
            if (!bResult && errorDataSet != null)
            {
                string errorMessage = GetStringFromSQL390DataSet(errorDataSet);
                if (Xml.f.b(errorMessage))
                {
                    throw new Exception(errorMessage);
                }
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, errorDataSet.GetXml());
                throw new Exception(errorDataSet.GetXml());
            }
            return 0;
        }

        /// <summary>
        /// Runs a script synchronously through a TaskExecuteScript and returns the string the task
        /// produces. If the design-time connection XML has OS390OPTIONS, the passed config is
        /// rewritten to end with a copy of those options first. Every exception after the argument
        /// check is swallowed, so null can mean no output, no task created, or a failure.
        /// </summary>
        public override string ExecuteScript(string script, string config)
        {
            string strReturn;
            
            if (script == null || script.Length == 0)
            {
                // A null or empty script is the only input that throws from this overload.
                throw new ArgumentException("ExecuteScript");
            }
            strReturn = null;
            try
            {
                string strXml = GetXml();
                if (strXml != null && strXml.Length > 0)
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(strXml);
                    XmlNode osOptions = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                    if (null != osOptions)
                    {
                        // create new config doc with the z/OS options node as the top node
                        XmlDocument newCfgDoc = null;
                        newCfgDoc = new XmlDocument();
                        XmlDeclaration dec = newCfgDoc.CreateXmlDeclaration("1.0", "UTF-16", "");
                        if (null != dec)
                        {
                            newCfgDoc.AppendChild(dec);
                            XmlNode cfg = newCfgDoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                            newCfgDoc.AppendChild(cfg);
                            XmlNode importedNode = newCfgDoc.ImportNode(osOptions, true);
                            if (null != importedNode)
                            {
                                newCfgDoc.DocumentElement.AppendChild(importedNode);

                                // modify passed in config (that probably also contains the z/OS options)
                                // by replacing the z/OS options parameters with the parameters from this 
                                // connection config that is settable in the project properties
                                int nStart = newCfgDoc.OuterXml.IndexOf("<CONFIG>");
                                // Example: newCfgDoc.OuterXml is the declaration followed by
                                // "<CONFIG><OS390OPTIONS>…</OS390OPTIONS></CONFIG>". The 8 added
                                // to nStart is the length of "<CONFIG>", so strNewCfgBody becomes
                                // "<OS390OPTIONS>…</OS390OPTIONS></CONFIG>".
                                if (nStart >= 0)
                                {
                                    string strNewCfgBody
                                        = newCfgDoc.OuterXml.Substring(nStart + 8, newCfgDoc.OuterXml.Length - nStart - 8);
                                    // config is cut just before its last "</CONFIG>" and the body
                                    // is appended. The copied options become the last child of
                                    // config's root, and the closing tag is restored. If config is
                                    // null or has no "</CONFIG>", LastIndexOf or Substring throws,
                                    // and the empty catch makes the method return null without
                                    // running the script.
                                    config = config.Substring(0, config.LastIndexOf("</CONFIG>")) + strNewCfgBody;
                                }

                            }
                        }
                    }
                }
                // When the connection XML has no OS390OPTIONS, config reaches the task unchanged.
                TaskServerDataAccess srvobj = new TaskServerDataAccess();
                TaskExecuteScript execTask = srvobj.createTaskExecuteScript(script, config, VSServiceProvider.TaskManagerInst, this);

                if (execTask != null)
                {
                    // RunSync blocks until the script has finished. strReturn stays null when
                    // createTaskExecuteScript returns null.
                    execTask.RunSync(out strReturn);                        
                }
            }
            catch (Exception) { }

            return strReturn;
            
        }

        /// <summary>
        /// Runs a script with only the design-time connection's z/OS options as its config. It
        /// returns null without running anything when that XML is empty or lacks OS390OPTIONS.
        /// Parse errors from LoadXml are not caught here, unlike in the other overloads.
        /// </summary>
        public override string ExecuteScript(string script)
        {
            // use connection info from design time connection
            string strXml = GetXml();  // from design time connection
            if (strXml != null && strXml.Length > 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strXml);
                XmlNode osOptions = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                if (null != osOptions)
                {
                    // create new config doc with the z/OS options node as the top node
                    XmlDocument newCfgDoc = null;
                    newCfgDoc = new XmlDocument();
                    XmlDeclaration dec = newCfgDoc.CreateXmlDeclaration("1.0", "UTF-16", "");
                    if (null != dec)
                    {
                        newCfgDoc.AppendChild(dec);
                        XmlNode cfg = newCfgDoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                        newCfgDoc.AppendChild(cfg);
                        XmlNode importedNode = newCfgDoc.ImportNode(osOptions, true);
                        if (null != importedNode)
                        {
                            newCfgDoc.DocumentElement.AppendChild(importedNode);                            
                            // The two-argument overload swallows its own exceptions, so failures
                            // after this point surface only as a null result.
                            return ExecuteScript(script, newCfgDoc.OuterXml);
                        }                        
                    }
                    else
                    {
                        // The cast to string picks the two-argument overload, which then runs the
                        // script with a null config.
                        return ExecuteScript(script, (string)null);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns the DataSet returned by the build utility into a readable message. It starts with
        /// a localized header line, then adds one line per child of the DataSet XML's root: the
        /// element name, " : ", and each grandchild's text followed by a line break. Returns null
        /// when the DataSet is null or Xml.i.a returns false.
        /// </summary>
        private string GetStringFromSQL390DataSet(DataSet errordataset)
        {
            string ret = null;
            if (errordataset != null)
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (Xml.i.a(errordataset.GetXml(), out xmlDoc))
                {
                    XmlNodeList nl = xmlDoc.DocumentElement.ChildNodes;
                    if (nl != null)
                    {
                        // The header is added whenever the root has a child list, so a DataSet
                        // without rows still yields the header alone.
                        ret = CNLS.loadString("SeeErrorDetails") + "\r\n";                        
                        string strLine = null;
                        foreach (XmlNode node in nl)
                        {
                            if (node != null)
                            {
                                strLine = node.Name + " : ";
                                foreach (XmlNode childnode in node)
                                {
                                    if (childnode != null)
                                    {
                                        // A child named CacheElem.sCN_NAME whose text fails the
                                        // Xml.f.b test discards everything built for that row so
                                        // far, including the name prefix. Children after it are
                                        // still appended. Example: children A="x", then a failing
                                        // sCN_NAME, then B="y" leave the row as "y" plus a line
                                        // break.
                                        if ((0 != String.Compare(CacheElem.sCN_NAME.ToString(), childnode.Name)) || Xml.f.b(childnode.InnerText))
                                        {
                                            strLine += childnode.InnerText + "\r\n";        
                                        }
                                        else
                                        {
                                            strLine = "";
                                        }
                                    }
                                }
                                // Only rows whose built text passes Xml.f.b are added to the
                                // message.
                                if (Xml.f.b(strLine))
                                {
                                    ret += strLine;
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Recognizes statements of the form CREATE or DROP PROCEDURE name and cuts sqlStr down to
        /// the name. CREATE sets BUILD; DROP followed by more text sets DESTROY. If neither keyword
        /// leads, buildOptions keeps its incoming value, and a bare "PROCEDURE name" still returns
        /// true. Keywords are matched case-insensitively but must be separated by a space, so
        /// "CREATE OR REPLACE PROCEDURE" and CREATE followed by a newline return false. Any
        /// exception yields false.
        /// </summary>
        private bool IsCreateDropProc(ref string sqlStr, ref SPBuildOptions buildOptions)
        {
            bool bRet = false;
            // The only word separator is the space character; tabs and line breaks do not split
            // words.
            char[] delimiter = new char[] { (char)32 };
            String[] words = null;
            string w1 = "CREATE";
            string w2 = "DROP";
            string w3 = "PROCEDURE";
            try
            {
                if ((sqlStr != null) && (sqlStr.Length > 0))
                {
                    sqlStr = sqlStr.Trim();
                    if (sqlStr.Length > 0)
                    {
                        // take out CREATE or DROP key word
                        words = sqlStr.Split(delimiter, 2);
                        // Split with a count of 2 leaves the rest of the statement intact in the
                        // second element, and only the first word is compared.
                        if (words != null && words.Length > 0 && words[0] != null && words[0].Length > 0)
                        {
                            if (0 == String.Compare(words[0], w1, true))
                            {
                                buildOptions = SPBuildOptions.BUILD;
                                // Exactly the keyword length is cut from the string. The Trim
                                // after the branch removes the space that followed the keyword.
                                sqlStr = sqlStr.Substring(w1.Length);
                            }
                            else if (0 == String.Compare(words[0], w2, true))
                            {
                                sqlStr = sqlStr.Substring(w2.Length).Trim();
                                // If "DROP" has nothing after it, sqlStr is now empty, so
                                // buildOptions is not set and the length check below returns
                                // false.
                                if (sqlStr.Length > 0)
                                {
                                    buildOptions = SPBuildOptions.DESTROY;
                                }
                            }
                        }
                        sqlStr = sqlStr.Trim();

                        if (sqlStr.Length > 0)
                        {
                            // take out PROCEDURE key word
                            words = sqlStr.Split(delimiter, 2);
                            if (words != null && words.Length > 0 && words[0] != null && words[0].Length > 0
                                && 0 == String.Compare(words[0], w3, true))
                            {
                                sqlStr = sqlStr.Substring(w3.Length).Trim();

                                // now, take out the procedure name 
                                if (sqlStr.Length > 0)
                                {
                                    // The name ends at the first space, line feed or opening
                                    // parenthesis. Example: "CREATE PROCEDURE S.P1(IN X INT) …"
                                    // arrives here as "S.P1(IN X INT) …", nPos is 4, and "S.P1" is
                                    // kept.
                                    int nPos = sqlStr.IndexOfAny(new char[] { (char)32, (char)10, (char)40 });
                                    if (nPos > 0)
                                    {
                                        sqlStr = sqlStr.Substring(0, nPos).Trim();
                                        bRet = (sqlStr.Length > 0);
                                    }
                                    else
                                    {
                                        // When no terminator is found, as in "DROP PROCEDURE P1",
                                        // the whole remainder "P1" is the name.
                                        bRet = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Decides whether the value left in the parameter at index 12 counts as success. That is
        /// the last of the 13 parameters executeSQL390 adds, the output message. Exactly 13
        /// parameters are required; any other count throws a general error. The value goes through
        /// Convert.ToDecimal, so a value that cannot convert throws.
        /// </summary>
        private bool IsBuildUtil9(VSCommand vsCmd)
        {
            bool retVal = false;
            TraceSwitch traceSwitch = VSTrace.GetTraceSwitch(VSComponent.MODELEXPLORERZSERIES);

            VSTrace.EnterIf(traceSwitch != null && traceSwitch.TraceInfo);

            try
            {
                if ((object)vsCmd == null)
                {
                    VSTrace.WriteLineIf(traceSwitch != null && traceSwitch.TraceError, "vsCmd == null");
                    throw new ArgumentNullException("vsCmd");
                }

                if (vsCmd.DbCommandInst.Parameters.Count == 13)
                {
                    decimal dDB2BuildEngine = System.Convert.ToDecimal(vsCmd.DbCommandInst.Parameters[12].Value, System.Globalization.CultureInfo.InvariantCulture);

                    // Accepted values are 0, 4 and anything from 1.15 to 1.21 inclusive. For
                    // example, 1.18 passes, while 1.22 and 1.1 fail.
                    if (dDB2BuildEngine == 4m || dDB2BuildEngine == 0m)
                    {
                        retVal = true;
                    }
                    else if (dDB2BuildEngine >= 1.15m)
                    {
                        retVal = (dDB2BuildEngine <= 1.21m);
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else
                {
                    VSTrace.WriteLineIf(traceSwitch != null && traceSwitch.TraceError, String.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                    throw new Exception(CNLS.loadString("GeneralError"));
                }
            }
            finally
            {
                // The exit trace sits in finally, so it pairs with the enter trace even when an
                // exception is thrown above.
                VSTrace.ExitIf(traceSwitch != null && traceSwitch.TraceInfo);
            }
            return retVal;
        }

        /// <summary>
        /// Calls SYSPROC.WLM_REFRESH for the named workload environment, reusing vsCmd. Its command
        /// text and parameters are replaced and stay replaced afterwards. Only the command type is
        /// restored, and only when the call does not throw. errMessage starts as "" and gets a
        /// space plus the first OUTPUT value when the result has one.
        /// </summary>
        public override void handleWLMRefresh(VSCommand vsCmd, string wlmEnvName, out string errMessage)
        {
            errMessage = "";
            CommandType oldCommandType = vsCmd.DbCommandInst.CommandType;
            vsCmd.DbCommandInst.CommandText = "SYSPROC.WLM_REFRESH";
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            // Clearing first keeps the four parameters below as the only ones, in the order the
            // procedure receives them: environment name, SSID, status message and return code.
            vsCmd.DbCommandInst.Parameters.Clear();

            // WLM environment name
            DB2Parameter p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Direction = ParameterDirection.Input;
            p.Value = wlmEnvName;
            p.Size = 32;
            vsCmd.DbCommandInst.Parameters.Add(p);

            // SSID
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 4;
            p.Direction = ParameterDirection.Input;
            // The SSID is sent as four blanks, filling its declared size of 4.
            p.Value = "    ";
            vsCmd.DbCommandInst.Parameters.Add(p);

            // status message
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 120;
            p.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(p);

            // return code
            p = new DB2Parameter();
            p.DB2Type = DB2Type.Integer;
            p.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(p);

            // GetDataTable runs the call. The table is wrapped in a new DataSet only when it has
            // none, because a DataTable can belong to just one DataSet.
            DataTable dt = vsCmd.GetDataTable();
            DataSet resultDataSet = null;
            if (dt.DataSet != null)
            {
                resultDataSet = dt.DataSet;
            }
            else
            {
                resultDataSet = new DataSet();
                resultDataSet.Tables.Add(dt);
            }
            if (resultDataSet != null && resultDataSet.Tables.Count > 0)
            {
                // Only a table and column both named OUTPUT are read. The integer return code and
                // any other result columns are ignored.
                if (resultDataSet.Tables["OUTPUT"] != null && resultDataSet.Tables["OUTPUT"].Rows.Count > 0)
                {
                    DataRow row = resultDataSet.Tables["OUTPUT"].Rows[0];
                    if (row["OUTPUT"] != null && row["OUTPUT"] != DBNull.Value)
                    {
                        errMessage = errMessage + " " + (string)row["OUTPUT"];
                    }
                }
            }
            vsCmd.DbCommandInst.CommandType = oldCommandType;
        }

        /// <summary>
        /// Reparses sql for the procedure name and build option, then hands both to
        /// RunBuildUtility. It returns false without calling the server for empty sql or config, or
        /// for a statement IsCreateDropProc rejects. bBuilt mirrors the return value, and
        /// errorDataSet stays null on these early exits.
        /// </summary>
        private bool BuildProcedure(VSCommand vsCmd, string sql, string config, out DataSet errorDataSet, ref bool bBuilt)
        {
            bool bRet = false;
            bBuilt = false;
            errorDataSet = null;
            if (sql == null || sql.Length == 0 || config == null || config.Length == 0)
            {
                return bRet;
            }
            // procName starts as the whole statement and IsCreateDropProc cuts it down to the bare
            // name.
            string procName = sql;
            SPBuildOptions buildOptions = SPBuildOptions.NONE;
            bRet = IsCreateDropProc(ref procName, ref buildOptions);
            if (!bRet)
            {
                return bRet;
            }
            bRet = RunBuildUtility(vsCmd, sql, procName, config, buildOptions, out errorDataSet);
            if (bRet)
            {
                bBuilt = true;
            }
            return bRet;
        }

        /// <summary>
        /// Parses config and runs executeSQL390. Success is decided afterwards by IsBuildUtil9 on
        /// the command's parameters, not by the returned DataSet, which is passed out only for
        /// error reporting. Malformed config makes LoadXml throw an XmlException to the caller.
        /// </summary>
        private bool RunBuildUtility(VSCommand vsCmd, string sql, string procName, string config, SPBuildOptions buildOptions, out DataSet errorDataSet)
        {
            bool bRet = false;
            errorDataSet = null;
            if (sql == null || sql.Length == 0 || procName == null || procName.Length == 0 || config == null || config.Length == 0)
            {
                return bRet;
            }
            XmlDocument doc = null;
            doc = new XmlDocument();
            doc.LoadXml(config);
            errorDataSet = executeSQL390(vsCmd, sql, procName, doc, buildOptions);
            bRet = IsBuildUtil9(vsCmd);
            return bRet;
        }

        /// <summary>
        /// Builds and runs "CALL &lt;utility&gt; (?,…)" with 13 positional parameters in a fixed
        /// order, which IsBuildUtil9 depends on. The order is: build option, qualified procedure
        /// name, source, bind, compiler, precompiler, prelink and link options, alter statement,
        /// source dataset name, build owner, utility name and an output message. It returns null
        /// without calling anything for NONE, for a missing procName unless the option is
        /// QUERYLEVEL, and for a build without an options document.
        /// </summary>
        public DataSet executeSQL390(VSCommand vsCmd, string sql, string procName, XmlDocument doc, SPBuildOptions buildOptions)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceInfo);
            DataSet errorDataSet = null;
            if (buildOptions == SPBuildOptions.NONE)
            {
                return errorDataSet;
            }
            if (buildOptions != SPBuildOptions.QUERYLEVEL && (procName == null || procName.Length == 0))
            {
                return errorDataSet;
            }
            bool bBuild = (buildOptions == SPBuildOptions.BUILD || buildOptions == SPBuildOptions.REBUILD || buildOptions == SPBuildOptions.BUILD_DEBUG);
            // building needs the z/OS options
            if (bBuild && doc == null)
            {
                return errorDataSet;
            }

            // DataConn must be a DataConnZ, because its Options and UserName are read below
            // without a null check.
            DataConnZ dataConnZ = base.DataConn as DataConnZ;

            // Each option is read from this base path plus the enum name. For example, bind
            // options come from CONFIG/OS390OPTIONS/BINDOPTS, so doc must be rooted the way the
            // ExecuteScript overloads build it.
            string cfgBasePath = CacheElem.CONFIG.ToString() + "/" + Options390.OS390OPTIONS.ToString() + "/";
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, cfgBasePath);
            if (doc != null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, doc.OuterXml);
            }
            string xmlVal = null;

            if (doc != null)
            {
                xmlVal = Xml.i.a(doc, cfgBasePath + Options390.BUILDUTILITY.ToString());
            }
            string sqlstmt = "CALL ";
            // A configured BUILDUTILITY names the procedure to call. Otherwise xmlVal comes from
            // Xml.p.q, and SYSPROC.DSNTPSMP is used when that returns false or leaves it empty.
            if (xmlVal != null && xmlVal.Length > 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, xmlVal);
            }
            else if (!Xml.p.q(ref xmlVal) || xmlVal == null || xmlVal.Length == 0)
            {
                xmlVal = "SYSPROC.DSNTPSMP";
            }
            sqlstmt += xmlVal;
            // The number of markers must equal the 13 parameters added below, in the same order.
            sqlstmt += " (?,?,?,?,?,?,?,?,?,?,?,?,?)";
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, sqlstmt);
            // The command's existing parameters are cleared and rebuilt, so anything set on vsCmd
            // before this call is lost.
            DbParameterCollection parms = vsCmd.DbCommandInst.Parameters;

            //Setup build option parameter.
            parms.Clear();
            DB2Parameter p;
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 20;
            p.Direction = ParameterDirection.Input;
            // The enum name itself is sent, for example BUILD, DESTROY or QUERYLEVEL.
            p.Value = buildOptions.ToString();
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup procedure name parameter.
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 27;
            p.Direction = ParameterDirection.Input;
            if (procName != null && procName.Length > 0)
            {
                int nPos = procName.IndexOf(".");
                // A name with a dot after its first character is treated as already qualified.
                // Otherwise it is prefixed with the build owner, or failing that the user name;
                // for example, "P1" with build owner "DEV" becomes "DEV.P1". If neither is set,
                // the parameter gets no value.
                if (nPos > 0)
                {
                    p.Value = procName;
                }
                else if (dataConnZ.Options.BuildOwner != null && dataConnZ.Options.BuildOwner.Length > 0)
                {
                    p.Value = dataConnZ.Options.BuildOwner + "." + procName;
                }
                else if (dataConnZ.UserName != null && dataConnZ.UserName.Length > 0)
                {
                    p.Value = dataConnZ.UserName + "." + procName;
                }
            }
            else
            {
                p.Value = "";
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);
            parms.Add(p);

            // Setup procedure source parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 32672;
            p.Direction = ParameterDirection.Input;
            // Only the build options send the statement text as source. DESTROY and QUERYLEVEL
            // send an empty string.
            if (bBuild)
            {
                p.Value = sql;
            }
            else
            {
                p.Value = "";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup bind options parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 1024;
            p.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                xmlVal = Xml.i.a(doc, cfgBasePath + Options390.BINDOPTS.ToString());
            }
            if (xmlVal != null && xmlVal.Length > 0)
            {
                p.Value = xmlVal;
            }
            else
            {
                p.Value = "";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup compiler options parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 225;
            p.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                xmlVal = Xml.i.a(doc, cfgBasePath + Options390.COMPILEOPTS.ToString());
            }
            if (xmlVal != null && xmlVal.Length > 0)
            {
                p.Value = xmlVal;
            }
            else
            {
                p.Value = "";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup precompiler options parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 225;
            p.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                xmlVal = Xml.i.a(doc, cfgBasePath + Options390.PRECOMPILEOPTS.ToString());
            }
            if (xmlVal != null && xmlVal.Length > 0)
            {
                p.Value = xmlVal;
            }
            else
            {
                p.Value = "";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup prelink options parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 225;
            p.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                xmlVal = Xml.i.a(doc, cfgBasePath + Options390.PRELINKOPTS.ToString());
            }
            if (xmlVal != null && xmlVal.Length > 0)
            {
                p.Value = xmlVal;
            }
            else
            {
                p.Value = "";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup link options parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 225;
            p.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                xmlVal = Xml.i.a(doc, cfgBasePath + Options390.LINKOPTS.ToString());
            }
            if (xmlVal != null && xmlVal.Length > 0)
            {
                p.Value = xmlVal;
            }
            else
            {
                p.Value = "";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup alter statement parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 32672;
            p.Direction = ParameterDirection.Input;
            // The alter statement and source dataset name are always sent empty.
            p.Value = "";
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup source dataset name parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 80;
            p.Direction = ParameterDirection.Input;
            p.Value = "";
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup build owner parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 8;
            p.Direction = ParameterDirection.Input;
            // Build owner precedence: the connection option first, then the BUILD_OWNER text in
            // the config, then the user name, then an empty string.
            if (dataConnZ.Options.BuildOwner != null && dataConnZ.Options.BuildOwner.Length > 0)
            {
                p.Value = dataConnZ.Options.BuildOwner;
            }
            else if (doc != null && doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER") != null
                && doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild != null)
            {
                p.Value = doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild.Value;
            }
            else if (dataConnZ.UserName != null && dataConnZ.UserName.Length > 0)
            {
                p.Value = dataConnZ.UserName;
            }
            else
            {
                p.Value = "";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup build utility parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 18;
            p.Direction = ParameterDirection.Input;
            if (doc != null)
            {
                xmlVal = Xml.i.a(doc, cfgBasePath + Options390.BUILDUTILITY.ToString());
            }
            if (xmlVal != null && xmlVal.Length > 0)
            {
                p.Value = xmlVal;
            }
            else
            {
                // Falls back to SYSPROC.DSNTPSMP, the same default name used in the CALL text.
                p.Value = "SYSPROC.DSNTPSMP";
            }
            parms.Add(p);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, p.Value as string);

            // Setup error message parameter
            p = new DB2Parameter();
            p.DB2Type = DB2Type.VarChar;
            p.Size = 225;
            // No value is set on this output; IsBuildUtil9 reads it back by index 12 after the
            // call.
            p.Direction = ParameterDirection.Output;
            parms.Add(p);

            // The command text is set only after all parameters exist, immediately before
            // GetDataTable runs the call.
            vsCmd.DbCommandInst.CommandText = sqlstmt;

            DataTable dt = vsCmd.GetDataTable();
            // The table is wrapped in a new DataSet only if it has none, because a DataTable can
            // belong to just one DataSet.
            if (dt.DataSet != null)
            {
                errorDataSet = dt.DataSet;
            }
            else
            {
                errorDataSet = new DataSet();
                errorDataSet.Tables.Add(dt);
            }
            if (errorDataSet != null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceError, errorDataSet.GetXml());
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDERZSERIES).TraceInfo);
            return errorDataSet;
        }

        /// <summary>
        /// Runs the base initialization first, then replaces the inherited object providers and
        /// data type instance with the z/OS ones, overwriting anything the base set in these
        /// fields. The procedure provider is kept in a local because it also queries the server's
        /// debug level. Debug features switch on only when CheckDebugLevel returns true and the
        /// server version text parses as a float.
        /// </summary>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.MODELEXPLORERZSERIES).TraceInfo);
            base.InitializeConnection(vsProvider, dbConnection);

            ProcedureZ procedureProvider = new ProcedureZ(this);
            tablesFolderProvider = new TableZ(this);
            viewsFolderProvider = new ViewZ(this);
            procFolderProvider = procedureProvider;
            funcFolderProvider = new FunctionZ(this);
            indexObjectProvider = new IndexZ(this);
            triggerObjectProvider = new TriggerZ(this);
            primaryKeysObjectProvider = new PrimaryKeyZ(this);
            uniqueKeysObjectProvider = new UniqueKeyZ(this);
            foreignKeysObjectProvider = new ForeignKeyZ(this);
            constraintsObjectProvider = new ConstraintZ(this);
            base.VsDataTypeInst = new VSDataTypeZ(this);
            privilegeUserObjectProvider = new PrivilegeUserZ(this);
            privilegeGroupObjectProvider = new PrivilegeGroupZ(this);
            privilegeTableObjectProvider = new VSPrivilegeTableZ(this);
            privilegeViewObjectProvider = new VSPrivilegeViewZ(this);
            privilegeRoutineObjectProvider = new VSPrivilegeRoutineZ(this);

            // enable debugging features depending on the server level
            int debugLevel;
            string debugInfo, serverVersion, debugMode, debugOptions;
            if (procedureProvider.CheckDebugLevel(out debugLevel, out debugInfo, out serverVersion, out debugMode, out debugOptions))
            {
                float version;
                if (float.TryParse(serverVersion, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version))
                {
                    // Thresholds are checked separately: at least 8.2 enables the procedure
                    // debugger, and at least 9.1 also enables the nested debugger. For example, a
                    // parsed 8.5 enables only the first.
                    if (version >= 8.2f)
                    {
                        base.ListOfFeatures.SetFeature(ProviderFeature.ProcedureDebugger, SupportEnum.Supported);
                    }
                    if (version >= 9.1f)
                    {
                        base.ListOfFeatures.SetFeature(ProviderFeature.NestedProcedureDebugger, SupportEnum.Supported);
                    }
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.MODELEXPLORERZSERIES).TraceInfo);
        }

        /// <summary>
        /// Starts from the base feature list and then overrides entries, so these settings win over
        /// the base defaults.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            base.ListOfFeatures.SetFeature(ProviderFeature.Sequences, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.Aliases, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.SqlFunctions, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.Triggers, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.XmlDataType, SupportEnum.NotSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.XmlSchemaRepository, SupportEnum.NotSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.XQuery, SupportEnum.NotSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.Roles, SupportEnum.NotSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.UserPrivileges, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.GroupPrivileges, SupportEnum.Supported);
            base.ListOfFeatures.SetFeature(ProviderFeature.ColumnPrivileges, SupportEnum.NotSupported);
            base.ListOfFeatures.SetFeature(ProviderFeature.RoutinePrivileges, SupportEnum.Supported);
            base.ListOfModelFeatures.SetFeature(ModelFeature.XmlIndexes, SupportEnum.NotSupported);
        }

        /// <summary>
        /// Removes data types the z/OS provider does not offer, after the base list has been built.
        /// An empty or null list is left alone. All removals share one try with an empty catch, so
        /// if one Remove throws, the ones after it are skipped silently.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.MODELEXPLORERZSERIES).TraceInfo);
            base.InitializeFeatureList();
            if (base.ListOfDataTypeFeatures != null && base.ListOfDataTypeFeatures.Count != 0)
            {
                // data types not available on z/OS
                try
                {
                    base.ListOfDataTypeFeatures.Remove("BIGINT");
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
                    base.ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
                    base.ListOfDataTypeFeatures.Remove("XML");
                    base.ListOfDataTypeFeatures.Remove("DATALINK");
                }
                catch
                {
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.MODELEXPLORERZSERIES).TraceInfo);
        }

        public override string SetCurrentSchemaSQL
        {
            // Returns only the statement prefix; the caller appends the schema value after the
            // trailing space. The schema is switched by setting the current SQLID.
            get { return "set current sqlid = "; }
        }

        public override string GetCurrentSchemaSQL
        {
            // Query whose single value is the current SQLID.
            get { return "values current sqlid "; }
        }

        /// <summary>
        /// Prepares folder providers for a refresh. Without filter info or folder options, only the
        /// tables, views and procedures folders are prepared, not functions. Any exception,
        /// including a failed Convert.ToBoolean on a row, is rethrown as a VSProviderException
        /// wrapping the original.
        /// </summary>
        public override void PreRefresh()
        {
            try
            {
                FilterInfo filterInfo = base.ConnFilterInfo;
                if (filterInfo == null || filterInfo.FolderOptions == null)
                {
                    tablesFolderProvider.PreRefresh();
                    viewsFolderProvider.PreRefresh();
                    procFolderProvider.PreRefresh();
                }
                else
                {
                    // Each row of the first table is read as column 0, an enabled flag, and column
                    // 1, a folder name. Names are compared case-sensitively, and a folder named in
                    // several enabled rows is prepared once per row.
                    foreach (DataRow row in filterInfo.FolderOptions.Tables[0].Rows)
                    {
                        if (String.Compare(row[1].ToString(), tablesFolderProvider.FolderName) == 0 && Convert.ToBoolean(row[0]))
                        {
                            tablesFolderProvider.PreRefresh();
                        }
                        if (String.Compare(row[1].ToString(), viewsFolderProvider.FolderName) == 0 && Convert.ToBoolean(row[0]))
                        {
                            viewsFolderProvider.PreRefresh();
                        }
                        if (String.Compare(row[1].ToString(), base.ProceduresFolderProvider.FolderName) == 0 && Convert.ToBoolean(row[0]))
                        {
                            base.ProceduresFolderProvider.PreRefresh();
                        }
                        if (String.Compare(row[1].ToString(), base.FuncFolderProvider.FolderName) == 0 && Convert.ToBoolean(row[0]))
                        {
                            base.FuncFolderProvider.PreRefresh();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new VSProviderException("Error executing table", ex);
            }
        }

        /// <summary>
        /// Maps a catalog type name to the provider's type object. Null or empty input throws an
        /// ArgumentException. The lookup key is always upper-cased, so matching ignores case.
        /// </summary>
        public override object GetDbTypeAsObjectFromDatabaseType(string databaseTypeStr)
        {
            if (databaseTypeStr == null || databaseTypeStr.Length == 0)
            {
                throw new ArgumentException("GetDbTypeFromDatabaseType");
            }
            // map z/OS catalog type names
            if (String.Compare(databaseTypeStr.ToUpper(), "TIMESTMP") == 0)
            {
                // The z/OS catalog spellings TIMESTMP, LONGVAR and DECFLOAT are rewritten to their
                // longer names before the lookup; for example, "timestmp" becomes "TIMESTAMP".
                databaseTypeStr = "TIMESTAMP";
            }
            if (String.Compare(databaseTypeStr.ToUpper(), "LONGVAR") == 0)
            {
                databaseTypeStr = "LONGVARCHAR";
            }
            if (String.Compare(databaseTypeStr.ToUpper(), "DECFLOAT") == 0)
            {
                databaseTypeStr = "DECIMALFLOAT";
            }
            object dbType = 0;
            base.VsProviderInst.ListOfDatabaseTypeToDbTypeAsObjectInst.TryGetValue(databaseTypeStr.ToUpper(), out dbType);
            return dbType;
        }

        /// <summary>
        /// Templates for a new procedure and a new UDF come from the z/OS resources. Any other
        /// script type, including null, falls through to the base implementation.
        /// </summary>
        public override string GenerateScript(string scriptType)
        {
            switch (scriptType)
            {
                case "NEWPROCEDURE":
                    return GetResourceString("zOSProcedure");
                case "NEWUDF":
                    return GetResourceString("zOSUDF");
            }
            return base.GenerateScript(scriptType);
        }

        /// <summary>
        /// ResourceManager.GetString returns null for a name that is not in the resources, so a
        /// missing template yields null.
        /// </summary>
        private static string GetResourceString(string name)
        {
            return ZSeriesResources.GetResourceManager().GetString(name);
        }
    }
}
