using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Text;
using System.Xml;

using IBM.Data.Tools;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
#region VSConnectionZ
        public class VSConnectionZ : VSConnectionDB2 {

            /// <summary>
            /// Runs the script with only the OS390OPTIONS element of the connection XML, wrapped in
            /// a fresh configuration root. When the connection has no XML or no OS390OPTIONS
            /// element the script runs through the base execution. Any failure is reported through
            /// errorMessage rather than thrown.
            /// </summary>
            public override ArrayList ExecuteScript(string script, VSTransactionOption transactionOption, out string errorMessage)
            {
                errorMessage = null;
                ArrayList temp = new ArrayList();
                try
                {
                    //Modify the argument passed to contain only 390 options to start with. If not found reinsert the complete xml argument
                    string options = GetXml();
                    if (options != null && options.Length != 0)
                    {
                      XmlDocument doc = new XmlDocument();
                      doc.LoadXml(options);
                      XmlNode node = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                      if (node != null)
                      {
                            XmlDocument m_xmldoc = new XmlDocument();
                            XmlDeclaration xmldecl = m_xmldoc.CreateXmlDeclaration("1.0", "UTF-16", "");
                            if (xmldecl != null)
                            {
                                m_xmldoc.AppendChild(xmldecl);

                                XmlNode root = m_xmldoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                                m_xmldoc.AppendChild(root);
                                XmlNode os390options = m_xmldoc.ImportNode(node, true);
                                if (os390options != null)
                                {
                                    m_xmldoc.DocumentElement.AppendChild(os390options);

                                    try
                                    {
                                        // The string overload catches its own exceptions and
                                        // returns null on failure, so this catch only sees errors
                                        // raised before the call is made.
                                        temp = ExecuteScript(script, m_xmldoc.OuterXml, out errorMessage);
                                    }
                                    catch (Exception e)
                                    {
                                        errorMessage = e.Message;
                                    }
                                }
                            }
                            else
                            {
                                 // Falls back to the base behaviour when the XML declaration
                                 // could not be created, as when OS390OPTIONS is absent.
                                 temp = base.ExecuteScript(script, transactionOption, out errorMessage);
                            }
                      }
                      else
                      {
                            temp = base.ExecuteScript(script, transactionOption, out errorMessage);
                      }
                   }
                   else
                   {
                        temp = base.ExecuteScript(script, transactionOption, out errorMessage);
                   }
                }
                catch (Exception e)
                {
                    errorMessage = e.Message;
                    VsaiDB2Trace.FncData(666, 1, e.Message);
                  }
                  return temp;
            }

            /// <summary>
            /// Sends statements through the server's build utility when the config holds
            /// OS390OPTIONS. Otherwise the command runs directly. On the build path it returns -1
            /// when the statement is not a CREATE or DROP PROCEDURE form, and 0 after the utility
            /// call. When the utility reports failure with a result but no readable error text can
            /// be built from it, the result's XML is thrown.
            /// </summary>
            protected internal override int ExecuteCommand(VSCommand vsCmd, 
                                                string config)
            {
            if (config.Contains("OS390OPTIONS"))
            {                
                // This requires the prerequisite of a xmlDocument text
                // specifying all the options of the 390 build. The xmlDocument passed needs to contain
                // an empty value resembling a null value where nothing is required for a value type.
                DataSet 
                    returnResults = null;
                bool
                    bHandled = false;
                string 
                    statementToExecute = vsCmd.DbCommandInst.CommandText;  
                bool 
                    bActionStatus = false;
                string
                    parseStmt = string.Copy(statementToExecute);
                SPBuildOptions
                    buildOptions = SPBuildOptions.NONE;

                // Determine if this is a 390 SP operation...
                if(getActionType(ref parseStmt, ref buildOptions))
                {
                     // The first build request on this connection probes the utility with a
                     // QUERYLEVEL call. The flag is cleared only after the probe succeeds, so a
                     // failed probe is tried again on the next request.
                     if(bTestForBuildUtility)
                     {                            
                        XmlDocument doc = null;
                        doc = new XmlDocument();
                        doc.LoadXml(config);
                        returnResults = executeSQL390(vsCmd, 
                                                    null, 
                                                    null, 
                                                    doc,
                                                    SPBuildOptions.QUERYLEVEL);
                        bActionStatus = getExecStatus(vsCmd);
                        if(!bActionStatus)
                        {
                            if(returnResults != null)
                            {
                                // Carries the raw result XML as the message, so the caller can see
                                // what the utility returned.
                                throw new Exception(returnResults.GetXml());
                            }
                            else
                            {
                                throw new Exception(CNLS.loadString("GeneralError"));
                            }
                        }
                        bTestForBuildUtility = false;
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, 
                                    bTestForBuildUtility.ToString());
                        VsaiDB2Trace.FncData(665, 1, bTestForBuildUtility.ToString());
                     }
                    // Cleared so that a failure inside the build call cannot be mistaken for
                    // leftover probe output.
                    returnResults = null;                
                    bActionStatus = handle390SPOperations(vsCmd, 
                                                          statementToExecute, 
                                                          config,
                                                          out returnResults,
                                                          ref bHandled);

                    // An error is thrown when the utility returned data: its text, else its XML.
                    // A failure with a null result falls through and returns 0.
                    if(!bActionStatus && returnResults != null)
                    {
                        string errorStr = displayMeaningfulRes(returnResults);
                        if(StringUtil.bIsStringValid(errorStr))
                        {
                            throw new Exception(errorStr);
                        }
                        else
                        {
                            //We throw the whole error data in insurance case the error detection logic fails
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, 
                                returnResults.GetXml());
                            VsaiDB2Trace.FncData(665, 2, returnResults.GetXml());
                            throw new Exception(returnResults.GetXml());
                        }
                    }
                }                            
                else
                {
                    return -1; 
                }
                return 0;
            }
            else
            {
                // the command cannot be empty or a null object
                if(vsCmd == null || vsCmd.DbCommandInst.CommandText == null || vsCmd.DbCommandInst.CommandText.Length == 0)
                {
                    throw new ArgumentException("ExecuteCommand");
                }
                return vsCmd.ExecuteCommand();
            }//end of a if else clause
        }
        

        /// <summary>
        /// This is the script execution function for zSeries routines
        /// </summary>
        /// <param name="script"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public override string ExecuteScript(string script, string config)
        {

            // An empty script is rejected before the try block, so this is the only exception the
            // caller sees.
            if(script == null || script.Length == 0)
            {
                throw new ArgumentException("ExecuteScript");
            }

            string
                result = null;

            string
                param = config;

            try
            {
                string security = GetXml();
                if(security != null && security.Length != 0)
                {
                  XmlDocument doc = new XmlDocument();
                  doc.LoadXml(security);
                  XmlNode node = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
                  if (node != null)
                  {
                        XmlDocument m_xmldoc = new XmlDocument();
                        XmlDeclaration xmldecl = m_xmldoc.CreateXmlDeclaration("1.0", "UTF-16", "");
                        if (xmldecl != null)
                        {
                            m_xmldoc.AppendChild(xmldecl);

                            XmlNode root = m_xmldoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                            m_xmldoc.AppendChild(root);
                            XmlNode os390options = m_xmldoc.ImportNode(node, true);
                            if (os390options != null)
                            {
                                m_xmldoc.DocumentElement.AppendChild(os390options);

                                // The wrapper's children are appended just before the caller's
                                // closing tag. For example, config "<CONFIG><A/></CONFIG>" plus
                                // wrapper "<CONFIG><OS390OPTIONS>x</OS390OPTIONS></CONFIG>" gives
                                // "<CONFIG><A/><OS390OPTIONS>x</OS390OPTIONS></CONFIG>". The
                                // closing tag comes from updateSection.
                                int  index = m_xmldoc.OuterXml.IndexOf("<CONFIG>");
                                if(index >= 0)
                                {
                                    string updateSection = m_xmldoc.OuterXml.Substring(index+"<CONFIG>".Length, m_xmldoc.OuterXml.Length - index - "<CONFIG>".Length);
                                    // If config lacks "</CONFIG>", LastIndexOf yields -1 and
                                    // Substring throws. The outer catch then makes the method
                                    // return null.
                                    param = config.Substring(0,config.LastIndexOf("</CONFIG>")) + updateSection;
                                }
                            }
                        }
                  }
                }
                // param is the caller's config unchanged when the connection XML has no
                // OS390OPTIONS element.
                TaskServerDataAccess da = new TaskServerDataAccess();
                // Create a task to execute the specified DDL
                //
                TaskExecuteScript task = da.createTaskExecuteScript(
                    script, param, VSServiceProvider.TaskManagerInst, this);

                // Execute the task synchronously, when this call is complete the DDL has been executed
                if(task != null)
                {
                    task.RunSync(out result);                
                }
            }
            catch(Exception)
            {
            }
            return result;
        }    

        /// <summary>
        /// This is the script execution function for zSeries routines
        /// </summary>
        /// <param name="script"></param>
        /// <returns></returns>
        public override string ExecuteScript(string script)
        {
            string
                security = GetXml();
            //If the package is used for 390 builds, modify the
            //undelying call to include the 390 options
            if(security != null && security.Length != 0)
            {
              XmlDocument doc = new XmlDocument();
              doc.LoadXml(security);
              XmlNode node = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");
              if (node != null)
              {
                    XmlDocument m_xmldoc = new XmlDocument();
                    XmlDeclaration xmldecl = m_xmldoc.CreateXmlDeclaration("1.0", "UTF-16", "");
                    if (xmldecl != null)
                    {
                        m_xmldoc.AppendChild(xmldecl);

                        XmlNode root = m_xmldoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");
                        m_xmldoc.AppendChild(root);
                        XmlNode os390options = m_xmldoc.ImportNode(node, true);
                        if (os390options != null)
                        {
                            m_xmldoc.DocumentElement.AppendChild(os390options);
                            return this.ExecuteScript(script, m_xmldoc.OuterXml);
                        }
                    }
                    else
                    {
                        // Reached only when the XML declaration could not be created. The script
                        // then runs with a null config.
                        return this.ExecuteScript(script, null);
                    }
              }
            }
            return base.ExecuteScript(script);
        }       

        /// <summary>
        /// This function returns meaningful string out of an exception generated while not executing actions on DB2 z/Os
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        private string displayMeaningfulRes(DataSet ds)
        {

            string
                errorMsg = null;

            XmlDocument xmlDoc = new XmlDocument();

            if(ds != null)
            {

                if(XmlUtil.bIsValidXml(ds.GetXml(), out xmlDoc))
                {

                    XmlNodeList xmlNodeLevel1 = xmlDoc.DocumentElement.ChildNodes;
                    if(xmlNodeLevel1 != null)
                    {

                        errorMsg = CNLS.loadString("SeeErrorDetails") + "\r\n";

                        foreach(XmlNode xmlNodeResultSet in xmlNodeLevel1)
                        {

                            if(xmlNodeResultSet != null)
                            {
                                string result = xmlNodeResultSet.Name + " : ";
                                foreach(XmlNode xmlNodeResultCols in xmlNodeResultSet)
                                {

                                    if(xmlNodeResultCols != null)
                                    {
                                        if(String.Compare(CacheElem.PropCACHEELEM_NONE.ToString(), xmlNodeResultCols.Name) == 0 &&
                                            !StringUtil.bIsStringValid(xmlNodeResultCols.InnerText))
                                        {
                                                // Clearing result here discards the name and any
                                                // values gathered so far for this node. Values that
                                                // come after the placeholder are still appended.
                                                result = "";
                                        }
                                        else
                                        {
                                                result = result + xmlNodeResultCols.InnerText + "\r\n";
                                        }
                                    }
                                }
                                if(StringUtil.bIsStringValid(result))
                                {
                                    errorMsg = errorMsg + result;
                                }
                            }
                        }
                    }
                }
            }
            return errorMsg;
        }

        /// <summary>
        /// This internal function returns the statement to be executed
        /// </summary>
        /// <param name="parseStmt"></param>
        /// <param name="buildOptions"></param>
        /// <returns></returns>
        private bool getActionType(ref string parseStmt, ref SPBuildOptions buildOptions)
        {
            bool isSuccessful = false;
            char[] sep = {' '};
            string[] stmt = null;
            //Check for action type - CREATE
            //Ignore case for the keywords in questions
            try
            {
                if(parseStmt != null && parseStmt.Length != 0)
                {
                    parseStmt = parseStmt.Trim();
                    if(parseStmt != null && parseStmt.Length != 0)
                    {                      
                        // Splitting with a limit of 2 keeps the rest of the statement intact in
                        // stmt[1]. Only the first word is tested.
                        stmt = parseStmt.Split(sep, 2);
                        if(stmt != null && stmt.Length != 0)
                        {
                            if(stmt[0] != null && stmt[0].Length != 0)
                            {
                                if(String.Compare(stmt[0], "CREATE", true) == 0)
                                {
                                    buildOptions = SPBuildOptions.BUILD;
                                    parseStmt = parseStmt.Substring("CREATE".Length); 
                                }
                                else if(String.Compare(stmt[0], "DROP", true) == 0)
                                {
                                    //Check for further statements in the string so as to not error exit
                                    parseStmt = parseStmt.Substring("DROP".Length);
                                    parseStmt = parseStmt.Trim();
                                    // "DROP" with nothing after it leaves parseStmt empty, so the
                                    // later checks fail and false is returned.
                                    if(parseStmt != null && parseStmt.Length != 0)
                                    {
                                        buildOptions = SPBuildOptions.DESTROY;
                                    }
                                }
                            }
                        }
                        //Check for action type - PROCEDURE
                        if(parseStmt != null && parseStmt.Length != 0)
                        {
                            parseStmt = parseStmt.Trim();
                            if(parseStmt != null && parseStmt.Length != 0)
                            {
                                stmt = parseStmt.Split(sep, 2);
                                if(stmt != null && stmt.Length != 0)
                                {
                                    if(stmt[0] != null && stmt[0].Length != 0)
                                    {
                                        if(String.Compare(stmt[0], "PROCEDURE", true) == 0)
                                        {
                                            parseStmt = parseStmt.Substring("PROCEDURE".Length);
                                            if(parseStmt != null && parseStmt.Length != 0)
                                            {
                                                parseStmt = parseStmt.Trim();                                
                                                if(parseStmt != null && parseStmt.Length != 0)
                                                {
                                                    // The name ends at the first space, newline or
                                                    // opening parenthesis. For "P1(X INT)" the name is
                                                    // "P1".
                                                    char[] splitPattern = {' ', '\n', '('};
                                                    int index = parseStmt.IndexOfAny(splitPattern);
                                                    // Index 0 is not possible here, because parseStmt
                                                    // was trimmed and a leading '(' would leave an empty
                                                    // name.
                                                    if(index > 0)
                                                    {
                                                        parseStmt = parseStmt.Substring(0, index);
                                                        if(parseStmt != null && parseStmt.Length != 0)
                                                        {
                                                            parseStmt = parseStmt.Trim();
                                                            if(parseStmt != null && parseStmt.Length != 0)
                                                            {
                                                                isSuccessful = true;
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        isSuccessful = true;//index = -1, then no additional statements. true
                                                    }                  
                                                }
                                            }
                                        }
                                    }
                                }
                            }                            
                        }//string value
                    }//end of string not-null checks
                }
            }
            catch
            {
                isSuccessful = false;
            }
            return isSuccessful;
        }

        /// <summary>
        /// Reads the utility's return code from the 13th parameter. It treats 0, 4, and any value
        /// from 1.15 through 1.21 inclusive as success. It throws when the command does not have
        /// exactly the 13 parameters that executeSQL390 adds.
        /// </summary>
        private bool getExecStatus(VSCommand vsCmd)        
        {
            TraceSwitch
                dbgTrace = VSTrace.GetTraceSwitch(VSComponent.DSPACE);

            VSTrace.EnterIf(dbgTrace != null && dbgTrace.TraceInfo);

            bool isSuccess = false;

            try
            {            
                if(vsCmd == null)
                {
                    VSTrace.WriteLineIf(dbgTrace != null && dbgTrace.TraceError, "vsCmd == null");
                    VsaiDB2Trace.FncData(664, 2, "vsCmd == null");
                    throw new ArgumentNullException("vsCmd");//should never come here
                }
                // Parameter 12 is the only output parameter that executeSQL390 adds. Its position
                // must stay last.
                if(vsCmd.DbCommandInst.Parameters.Count == 13)
                {
                    decimal
                        returnCode = Convert.ToDecimal(vsCmd.DbCommandInst.Parameters[12].Value, System.Globalization.CultureInfo.InvariantCulture);
                    if(returnCode == 4 || returnCode == 0 ||
                       ( returnCode >= Convert.ToDecimal(1.15) && returnCode <= Convert.ToDecimal(1.21)))
                    {
                       isSuccess = true;
                    }
                }
                else
                {
                    VSTrace.WriteLineIf(dbgTrace != null && dbgTrace.TraceError, string.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                    VsaiDB2Trace.FncData(664, 1, string.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                    throw new Exception(CNLS.loadString("GeneralError"));//should never come here
                }                          
            }
            finally
            {
                VSTrace.ExitIf(dbgTrace != null && dbgTrace.TraceInfo);
            }
            return isSuccess;
        }

        /// <summary>
        /// Calls the WLM refresh procedure for the given environment
        /// </summary>
        /// <param name="vsCmd"></param>
        /// <param name="wlmEnvName"></param>
        /// <param name="errMessage"></param>
        public override void handleWLMRefresh(VSCommand vsCmd, string wlmEnvName, out string errMessage)
        {
            errMessage = "";
            CommandType
                savedCommandType = vsCmd.DbCommandInst.CommandType;
            vsCmd.DbCommandInst.CommandText = "SYSPROC.WLM_REFRESH";
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            vsCmd.DbCommandInst.Parameters.Clear();

            DB2Parameter
                paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Direction = ParameterDirection.Input;
            paramInst.Value = wlmEnvName;
            paramInst.Size = 32;
            vsCmd.DbCommandInst.Parameters.Add(paramInst);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 4;
            paramInst.Direction = ParameterDirection.Input;
            // A four-character value made of blanks is sent, not an empty string.
            paramInst.Value = "    ";
            vsCmd.DbCommandInst.Parameters.Add(paramInst);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 120;
            paramInst.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(paramInst);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.Integer;
            paramInst.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(paramInst);

            DataTable results = vsCmd.GetDataTable();
            DataSet res = null;
            if(results.DataSet == null)
            {
                res = new DataSet();
                res.Tables.Add(results);
            }
            else
            {
                res = results.DataSet;
            }

            // The message is read from the first row of the table named OUTPUT, column OUTPUT.
            // When the message is present, errMessage starts with a space.
            if(res != null && res.Tables.Count != 0 && res.Tables["OUTPUT"] != null && res.Tables["OUTPUT"].Rows.Count != 0)
            {
                DataRow rowInst = res.Tables["OUTPUT"].Rows[0];
                if(rowInst["OUTPUT"] != null && !rowInst.IsNull("OUTPUT"))
                {
                    errMessage = errMessage + " " + (string)rowInst["OUTPUT"];
                }
            }
            // Not reached if GetDataTable throws, so the stored-procedure command type stays set
            // in that case.
            vsCmd.DbCommandInst.CommandType = savedCommandType;
        }

        /// <summary>
        /// This internal function calls the SP execution utility on the z/Os side
        /// 
        /// </summary>
        /// <param name="vsCmd"></param>
        /// <param name="statementToExecute"></param>
        /// <param name="config"></param>
        /// <param name="ds"></param>
        /// <param name="bHandled"></param>
        /// <returns></returns>
        private bool handle390SPOperations(VSCommand vsCmd, 
                                            string statementToExecute,
                                            string config,
                                            out DataSet ds,
                                            ref bool bHandled)
            {
            bool 
                isSuccess = false;            
            bHandled = false;
            ds = null;
            SPBuildOptions
                buildOptions = SPBuildOptions.NONE;

            if(statementToExecute == null || statementToExecute.Length == 0 || 
                config == null || config.Length == 0)
            {
                return isSuccess;
            }

           string                 
                    parseStmt = statementToExecute;

                //On the parsed stmt return the action type, the procedure name and the sql body for action 

                isSuccess = getActionType(ref parseStmt, ref buildOptions);

                if(!isSuccess)
                {
                      return isSuccess;
                 }

                if(isSuccess)
                {
                    // parseStmt now holds just the procedure name, and it is passed as procName.
                    isSuccess = perform390Handling(vsCmd, statementToExecute, parseStmt, config, buildOptions, out ds);                
                    if(isSuccess)
                    {
                       bHandled = true;
                    }
                }
                return isSuccess;
        }
            
        /// <summary>
        /// Loads the config and runs one utility call. It returns false without calling the utility
        /// when any input is empty.
        /// </summary>
        private bool perform390Handling(VSCommand vsCmd, 
                                              string statementToExecute,
                                              string procName,
                                              string config,
                                              SPBuildOptions buildOption,
                                              out DataSet ds)                                          
        {
            bool 
                isSuccess = false;
            ds = null;

            if(statementToExecute == null || statementToExecute.Length == 0 || 
                procName == null || procName.Length == 0 ||
                config == null || config.Length == 0)
            {
                return isSuccess;
            }
                
                XmlDocument doc = null;
                doc = new XmlDocument();
                doc.LoadXml(config);
                ds = executeSQL390(vsCmd, statementToExecute, procName, doc, buildOption);
                isSuccess = getExecStatus(vsCmd);
            
             return isSuccess;
        }

        /// <summary>
        /// Builds and runs "CALL &lt;utility&gt; (?,...)" with exactly 13 parameters, in the fixed
        /// order the utility expects. The parameters are: action, qualified procedure name, SQL
        /// body, path/runtime library, compile, link, bind and precompile options, two unused
        /// values, build owner, utility name, and finally the output return code. It returns null,
        /// without calling the utility, for NONE, for a missing name on any action other than
        /// QUERYLEVEL, or for a missing document on the BUILD variants.
        /// </summary>
        public DataSet executeSQL390(VSCommand vsCmd, string sql, string procName, XmlDocument doc, SPBuildOptions buildOptions)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceInfo);
            VsaiDB2Trace.FncEntry(663);
            DataSet res = null;
            if(buildOptions == SPBuildOptions.NONE)
            {
                 return res;//cannot proceed - sql only option not supported
            }
            if(buildOptions != SPBuildOptions.QUERYLEVEL)
            {
                if(procName == null || procName.Length == 0)
                {
                    return res;//cannot proceed - sql only option not supported
                }
            }
            if(buildOptions == SPBuildOptions.BUILD ||
               buildOptions == SPBuildOptions.REBUILD ||
               buildOptions == SPBuildOptions.BUILD_DEBUG)
            {
                if(doc == null)
                {
                    return res;
                }
            }
            DataConnZ dataConnInst = DataConn as DataConnZ;
            
            // Options are read from CONFIG/<options element>/<option>, so OS390OPTIONS must sit
            // directly under CONFIG.
            string prefix = CacheElem.PropCONFIG.ToString() + "/" + Options390.PropOPT390.ToString() + "/"; //Always configured as first child of CONFIG
            //Debug
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, prefix);
            VsaiDB2Trace.FncData(663, 17, prefix);
            
            if(doc != null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, doc.OuterXml);            
                VsaiDB2Trace.FncData(663, 16, doc.OuterXml);
            }
            //Set the command text - break into validation string and procedure name
            string utilName = null;

            if(doc != null)
            {
                // Utility name precedence: the REUSABLE_DSNTPSMP option first, then the user
                // setting, then SYSPROC.DSNTPSMP.
                utilName = XmlUtil.getXmlForTag(doc, prefix + Options390.PropREUSABLE_DSNTPSMP.ToString()); 
            }
            string funcCommand = "CALL ";
            if(utilName != null && utilName.Length != 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, utilName);
                funcCommand = funcCommand + utilName;//call the sql utility
                VsaiDB2Trace.FncData(663, 15, funcCommand);
            }
            else
            {
                bool isOk = UserSettingsUtil.get390BuildUtility(out utilName);
                if(!isOk || utilName == null || utilName.Length == 0)
                {
                    utilName = "SYSPROC.DSNTPSMP";
                }
                funcCommand = funcCommand + utilName;//call the sql utility
            }

            // The number of markers must equal the number of parameters added below. getExecStatus
            // also depends on the count being 13.
            funcCommand = funcCommand + " (?,?,?,?,?,?,?,?,?,?,?,?,?)";//FORM OF

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, funcCommand);
            VsaiDB2Trace.FncData(663, 14, funcCommand);

            //Create the stored procedure with all the parameters needed. This enables us to test the stored procedure
            //and call a fully qualified build with values for the rest of the parameters

             DbParameterCollection
                 paramColnInst = vsCmd.DbCommandInst.Parameters;
            paramColnInst.Clear();

            //Passed as parameters in the call procedure statements
            DB2Parameter
                paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 20;
            paramInst.Direction = ParameterDirection.Input;
            // The enum name is sent as the action text, for example "BUILD" or "DESTROY".
            paramInst.Value = buildOptions.ToString();  //Could be BUILD, REBUILD, VALIDATE, BUILD_DEBUG, REBUILD_DEBUG or any other string ACTION
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 13, (string)paramInst.Value);
    
            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 27;
            paramInst.Direction = ParameterDirection.Input;
            // A name that already contains a dot after its first character is kept as is.
            // Otherwise it is qualified with the build owner or, failing that, the user name. For
            // example, "P1" with owner "OWN" becomes "OWN.P1". With neither owner nor user name
            // set, Value stays unassigned.
            if(procName != null && procName.Length != 0)
            {
                int ibm = 0;
                ibm = procName.IndexOf(".");
                if(ibm > 0)
                {
                    paramInst.Value = procName;
                }
                else if(dataConnInst.Options.BuildOwner != null && dataConnInst.Options.BuildOwner.Length != 0)
                {
                    paramInst.Value = dataConnInst.Options.BuildOwner + "." + procName;
                }
                else if(dataConnInst.UserName != null && dataConnInst.UserName.Length != 0)
                {
                    paramInst.Value = dataConnInst.UserName + "." + procName;
                }
            }
            else
            {
                paramInst.Value = "";
            }
            
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 12, (string)paramInst.Value);
            paramColnInst.Add(paramInst);//just because we need it

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 32672;
            paramInst.Direction = ParameterDirection.Input;
            // The SQL body is sent only for BUILD, REBUILD and BUILD_DEBUG. Other actions send an
            // empty string.
            if(buildOptions == SPBuildOptions.BUILD || 
               buildOptions == SPBuildOptions.REBUILD ||
               buildOptions == SPBuildOptions.BUILD_DEBUG)
            {
                paramInst.Value = sql;
            }
            else
            {
                paramInst.Value = "";//nothing is passed. Should not be a null
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 11, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 1024;
            paramInst.Direction = ParameterDirection.Input;
            if(doc != null)
            {
                utilName = XmlUtil.getXmlForTag(doc, prefix + Options390.PropPATH_LANG_RTS_LIB.ToString()); 
            }
            if(utilName != null && utilName.Length != 0)
            {
                paramInst.Value = utilName;
            }
            else
            {
                paramInst.Value = "";
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 10, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 225;
            paramInst.Direction = ParameterDirection.Input;
            if(doc != null)
            {
                utilName = XmlUtil.getXmlForTag(doc, prefix + Options390.PropCOMPILE_OPTIONS.ToString()); 
            }
            if(utilName != null && utilName.Length != 0)
            {
                paramInst.Value = utilName;
            }
            else
            {
                paramInst.Value = "";
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 9, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 225;
            paramInst.Direction = ParameterDirection.Input;
            if(doc != null)
            {
                utilName = XmlUtil.getXmlForTag(doc, prefix + Options390.PropLINK_OPTIONS.ToString()); 
            }
            if(utilName != null && utilName.Length > 0)
            {
                paramInst.Value = utilName;
            }
            else
            {
                paramInst.Value = "";
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 8, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 225;
            paramInst.Direction = ParameterDirection.Input;
            if(doc != null)
            {
                utilName = XmlUtil.getXmlForTag(doc, prefix + Options390.PropBIND_OPTIONS.ToString()); 
            }
            if(utilName != null && utilName.Length > 0)
            {
                paramInst.Value = utilName;
            }
            else
            {
                paramInst.Value = "";
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 7, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 225;
            paramInst.Direction = ParameterDirection.Input;
            if(doc != null)
            {
                utilName= XmlUtil.getXmlForTag(doc, prefix + Options390.PropRES401_OPTIONS.ToString()); 
            }
            if(utilName != null && utilName.Length > 0)
            {
                paramInst.Value = utilName;
            }
            else
            {
                paramInst.Value = "";
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 6, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 32672;
            paramInst.Direction = ParameterDirection.Input; //IN
            paramInst.Value = "";  //EXTERNAL ACTION
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 5, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 80;
            paramInst.Direction = ParameterDirection.Input; //IN
            paramInst.Value = "";  //COMMIT ON RETURN ACTION
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 4, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 8;
            paramInst.Direction = ParameterDirection.Input;
            // Build owner precedence: the connection option first, then the BUILD_OWNER element's
            // text, then the user name, then an empty string. The value must fit in 8 characters.
            if(dataConnInst.Options.BuildOwner != null && dataConnInst.Options.BuildOwner.Length != 0)
            {
                //Map the build owner to defined SP create - default is "" if it is ""
                paramInst.Value = dataConnInst.Options.BuildOwner;
            }
            else if (doc != null && doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER") != null
                && doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild != null)
            {
                paramInst.Value = doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild.Value;
            }
            else if(dataConnInst.UserName != null && dataConnInst.UserName.Length != 0)
            {
                paramInst.Value = dataConnInst.UserName;
            }
            else
            {
                paramInst.Value = "";
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 3, (string)paramInst.Value);

            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 18;
            paramInst.Direction = ParameterDirection.Input;
            if(doc != null)
            {
                utilName = XmlUtil.getXmlForTag(doc, prefix + Options390.PropREUSABLE_DSNTPSMP.ToString()); 
            }
            if(utilName != null && utilName.Length != 0)
            {
                paramInst.Value = utilName; //SP utility
            }
            else
            {
                paramInst.Value = "SYSPROC.DSNTPSMP";
            }
            paramColnInst.Add(paramInst);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, (string)paramInst.Value);
            VsaiDB2Trace.FncData(663, 2, (string)paramInst.Value);
            
            // The output return code must stay the last parameter, at index 12, for getExecStatus.
            paramInst = new DB2Parameter();
            paramInst.DB2Type = DB2Type.VarChar;
            paramInst.Size = 225;
            paramInst.Direction = ParameterDirection.Output;
            paramColnInst.Add(paramInst);

            vsCmd.DbCommandInst.CommandText = funcCommand;
            DataTable results = vsCmd.GetDataTable();

            // Wraps a table that has no DataSet, so callers always get a DataSet back.
            if(results.DataSet == null)
            {
                res = new DataSet();
                res.Tables.Add(results);
            }
            else
            {
                res = results.DataSet;
            }

            if(res != null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, res.GetXml());
                VsaiDB2Trace.FncData(663, 1, res.GetXml());
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceInfo);
            return res;
        }

        /// <summary>
        /// Function can be used to create an instance of the class
        /// </summary>
        public VSConnectionZ()
        {
        }        
        /// <param name="vsProvider"></param>
        /// <param name="dbConnection"></param>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection) {
            // Replaces the base providers with the z/OS variants. It then turns on routine
            // debugging from server level 8.2 and SP move from level 9.1. Any failure in either
            // step is ignored and leaves the feature at its earlier setting.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DSPACE).TraceInfo);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, "InitializeConnection -> VSConnectionZ.cs");
            base.InitializeConnection(vsProvider, dbConnection);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDBPROVIDER).TraceError, "InitializeConnection -> base.InitializeConnection(vsProvider, dbConnection)");
            
            // Created outside the try block because the level check below reuses it.
            ProcedureZ
                procInst = new ProcedureZ(this);
            try {                
                tablesFolderProvider = new TableZ(this);
                viewsFolderProvider = new ViewZ(this);
                procFolderProvider = procInst;
                funcFolderProvider = new FunctionZ(this);
                indexObjectProvider = new IndexZ(this);
                triggerObjectProvider = new TriggerZ(this);
                primaryKeysObjectProvider = new PrimaryKeyZ(this);
                uniqueKeysObjectProvider = new UniqueKeyZ(this);
                foreignKeysObjectProvider = new ForeignKeyZ(this);
                constraintsObjectProvider = new ConstraintZ(this);
                VsDataTypeInst = new VSDataTypeZ(this);
                privilegeUserObjectProvider = new PrivilegeUserZ(this);
                privilegeGroupObjectProvider = new PrivilegeGroupZ(this);
                privilegeTableObjectProvider = new VSPrivilegeTableZ(this);
                privilegeViewObjectProvider = new VSPrivilegeViewZ(this);
                privilegeRoutineObjectProvider = new VSPrivilegeRoutineZ(this);
                schemaObjectProvider = new SchemaZ(this);
            }
            catch{
            }
            //Check the server level. Debugging and SP move are enabled only for levels that support them
            try
            {
                int
                    version;
                string
                    vmodDesc,
                    format,
                    eformat,
                    tformat;
                float
                    level;

                bool isOk = procInst.CheckDebugLevel(out version, out vmodDesc, out format, out eformat, out tformat);
                // The level comes from the format string returned by CheckDebugLevel. If it does
                // not parse as a float, both features are left unchanged.
                if (isOk && float.TryParse(format, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out level))
                {
                    if (level >= 8.2f)
						ListOfFeatures.SetFeature(ProviderFeature.DebugRoutine, SupportEnum.Supported);							
                    if (level >= 9.1f)
						ListOfFeatures.SetFeature(ProviderFeature.SPMove, SupportEnum.Supported);							
                }
            }
            catch
            {
                //fail silently
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DSPACE).TraceInfo);
        }

        /// <summary>
        /// Applies the z/OS feature overrides after the base list, so these settings take
        /// precedence.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();

            ListOfFeatures.SetFeature(ProviderFeature.EditAlterColumn, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.CreateView, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.GenerateCaseExpressions, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Materialized, SupportEnum.Supported);

            ListOfFeatures.SetFeature(ProviderFeature.DropDatabase, SupportEnum.NotSupported);
            ListOfFeatures.SetFeature(ProviderFeature.AlterDatabase, SupportEnum.NotSupported);
            ListOfFeatures.SetFeature(ProviderFeature.CreateDatabase, SupportEnum.NotSupported);

            ListOfFeatures.SetFeature(ProviderFeature.ModifyProcedures, SupportEnum.NotSupported);

            ListOfFeatures.SetFeature(ProviderFeature.DropBehaviourCASCADE, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.DropBehaviourRESTRICT, SupportEnum.Supported);

            ListOfFeatures.SetFeature(ProviderFeature.RebuildTable, SupportEnum.NotSupported);
            ListOfFeatures.SetFeature(ProviderFeature.CreateSchema, SupportEnum.Supported);

            ListOfModelFeatures.SetFeature(ModelExtension.Common.ModelFeature.Type2Refresh, SupportEnum.NotSupported);
        }

        /// <summary>
        /// Removes from the data type list the names this connection does not offer. Any exception
        /// during removal is ignored, so the removals made before it still stand.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DSPACE).TraceInfo);

            base.InitializeFeatureList();

            if (ListOfDataTypeFeatures != null && ListOfDataTypeFeatures.Count != 0)
            {
                try
                {
                    ListOfDataTypeFeatures.Remove("BIGINT");
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
                    ListOfDataTypeFeatures.Remove("XML");
                    ListOfDataTypeFeatures.Remove("DATALINK");

                    ListOfDataTypeFeatures.Remove("BIGSERIAL");
                    ListOfDataTypeFeatures.Remove("TIMESTAMPWITHTIMEZONE");
                    ListOfDataTypeFeatures.Remove("SERIAL");
                    ListOfDataTypeFeatures.Remove("INT8");
                    ListOfDataTypeFeatures.Remove("SERIAL8");
                    ListOfDataTypeFeatures.Remove("MONEY");
                    ListOfDataTypeFeatures.Remove("DATETIME");
                    ListOfDataTypeFeatures.Remove("TEXT");
                    ListOfDataTypeFeatures.Remove("BYTE");
                    ListOfDataTypeFeatures.Remove("CHAR1");
                    ListOfDataTypeFeatures.Remove("SMALLFLOAT");

                    ListOfDataTypeFeatures.Remove("NULL");
                    ListOfDataTypeFeatures.Remove("INTERVALYEARMONTH");
                    ListOfDataTypeFeatures.Remove("INTERVALDAYFRACTION");
                    ListOfDataTypeFeatures.Remove("NCHAR");
                    ListOfDataTypeFeatures.Remove("NVARCHAR");
                    ListOfDataTypeFeatures.Remove("SET");
                    ListOfDataTypeFeatures.Remove("MULTISET");
                    ListOfDataTypeFeatures.Remove("LIST");
                    ListOfDataTypeFeatures.Remove("ROW");
                    ListOfDataTypeFeatures.Remove("SQLUDTVAR");
                    ListOfDataTypeFeatures.Remove("SQLUDTFIXED");
                    ListOfDataTypeFeatures.Remove("SMARTLOBLOCATOR");
                    ListOfDataTypeFeatures.Remove("BOOLEAN");
                    ListOfDataTypeFeatures.Remove("OTHER");
                }
                catch
                {
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DSPACE).TraceInfo);
        }

        public override string SetCurrentSchemaSQL {
            get {
                // Ends with a space because the schema name is appended directly.
                return "set current sqlid = ";
            }
        }

        public override string GetCurrentSchemaSQL {
            get {
                return "values current sqlid ";
            }
        }

        /// <summary>
        /// Pre-refreshes only the folders whose filter row is enabled. Column 0 holds the enabled
        /// flag and column 1 the folder name. Without filter options, only tables, views and
        /// procedures are pre-refreshed, not functions. Any failure is rethrown wrapped in
        /// VSProviderException.
        /// </summary>
        public override void PreRefresh() {
            try {
                FilterInfo 
                    filterInfo = ConnFilterInfo;
                if (filterInfo != null && filterInfo.FolderOptions != null) {
                    foreach (DataRow rowInst in filterInfo.FolderOptions.Tables[0].Rows) {
                        if (String.Compare(rowInst[1].ToString(), tablesFolderProvider.FolderName) == 0 &&
                            Convert.ToBoolean(rowInst[0])) {
                            tablesFolderProvider.PreRefresh();
                        }

                        if (String.Compare(rowInst[1].ToString(), viewsFolderProvider.FolderName) == 0 &&
                            Convert.ToBoolean(rowInst[0])) {
                            viewsFolderProvider.PreRefresh();
                        }

                        if (String.Compare(rowInst[1].ToString(), ProceduresFolderProvider.FolderName) == 0 &&
                            Convert.ToBoolean(rowInst[0])) {
                            ProceduresFolderProvider.PreRefresh();
                        }

                        if (String.Compare(rowInst[1].ToString(), FuncFolderProvider.FolderName) == 0 &&
                            Convert.ToBoolean(rowInst[0])) {
                            FuncFolderProvider.PreRefresh();
                        }
                    }
                }
                else {			
                    //Refresh every single folder
                    tablesFolderProvider.PreRefresh();
                    viewsFolderProvider.PreRefresh();
                    procFolderProvider.PreRefresh();
                }
            }
            catch (Exception e) {
                throw new VSProviderException("Error executing table", e);
            }
        }

        /// <summary>
        /// The database type in string is converted to object.
        /// The derived class can override this to provide additional data types.
        /// If the type was not found a -1 is expected.
        /// </summary>
        /// <param name="databaseTypeStr"></param>
        /// <returns></returns>
        public override Object GetDbTypeAsObjectFromDatabaseType(
            string databaseTypeStr) {
            if (databaseTypeStr == null || databaseTypeStr.Length == 0) {
                throw new ArgumentException("GetDbTypeFromDatabaseType");
            }

            //For reverse engineering... map this correctly
            if(string.Compare(databaseTypeStr.ToUpperInvariant(), "TIMESTMP") == 0)
            {
                databaseTypeStr = "TIMESTAMP";
            }
            // The input is replaced by the constant's exact spelling, so any case difference does
            // not reach the lookup.
            if(string.Compare(databaseTypeStr.ToUpperInvariant(), VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) == 0)
            {
                databaseTypeStr = VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE;
            }
            if (string.Compare(databaseTypeStr.ToUpperInvariant(), "LONGVAR") == 0)
            {
                databaseTypeStr = "LONGVARCHAR";
            }
                
            if (string.Compare(databaseTypeStr.ToUpperInvariant(), "DECFLOAT") == 0)
            {
                databaseTypeStr = "DECIMALFLOAT";
            }

            Object dbTypeAsObject = 0;
            if (!VsProviderInst.ListOfDatabaseTypeToDbTypeAsObjectInst.TryGetValue(
                databaseTypeStr.ToUpperInvariant(), out dbTypeAsObject))
            {
                dbTypeAsObject = -1;
            }

            return dbTypeAsObject;
        }

        public override string GenerateScript(string scriptType)
        {
            // Only NEWPROCEDURE and NEWUDF use the z/OS templates. All other script types go to
            // the base class.
            switch(scriptType)
            {
                case "NEWPROCEDURE":
                    return GetStringFromResource("zOSProcedure");
                case "NEWUDF":
                    return GetStringFromResource("zOSUDF");
                default:
                    return base.GenerateScript(scriptType);
            }            
        }

        private static string GetStringFromResource(string resourceName)
        {
            return ScriptResources.ResourceManager.GetString(resourceName);
        }
    }
#endregion VSConnectionZ
}
