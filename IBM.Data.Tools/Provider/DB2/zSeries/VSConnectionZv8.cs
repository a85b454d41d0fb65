using System;
using System.Text;
using System.Xml;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using EnvDTE80;
using EnvDTE;

using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class VSConnectionZv8 : VSConnectionZ
	{
        /// <summary>
        /// Runs a script with the OS390OPTIONS section of this connection's settings attached.
        /// When the settings are empty or have no OS390OPTIONS node the script runs through the
        /// base class. Any exception is reported through errorMessage instead of being thrown.
        /// </summary>
        public override ArrayList ExecuteScript(String script, VSTransactionOption transactionOption, out String errorMessage)
        {
            errorMessage = null;
            ArrayList paramArray = new ArrayList();

            try
            {
                //Use ExecuteScript instead of Command to add OS390Options

                //First check if there are any options that need to be replaced in config.
                String sConfigXml = GetXml();
                // An empty or null settings string means there are no mainframe options to attach,
                // so the script runs through the base class.
                if ((null != sConfigXml) && (sConfigXml.Length != 0))
                {
                    XmlDocument xmlConfigDocument = new XmlDocument();
                    xmlConfigDocument.LoadXml(sConfigXml);
                    XmlNode nodeOS390Opt = xmlConfigDocument.DocumentElement.SelectSingleNode("OS390OPTIONS");
                    if (null != nodeOS390Opt)
                    {
                        XmlDocument docConfigDoc = new XmlDocument();
                        XmlDeclaration xmldecl;
                        // The declaration is UTF-16 because the document is only serialized to an
                        // in-memory .NET string, which is UTF-16.
                        xmldecl = docConfigDoc.CreateXmlDeclaration("1.0", "UTF-16", "");

                        if (null != xmldecl)
                        {
                            //CDBA21-14
                            docConfigDoc.AppendChild(xmldecl);
                            // This builds a fresh CONFIG root that holds only a deep copy of
                            // OS390OPTIONS, so no other settings travel with the script.
                            XmlNode docElemConfigNode = docConfigDoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");

                            docConfigDoc.AppendChild(docElemConfigNode);
                            XmlNode tempNode = null;

                            // ImportNode is required because a node cannot be appended to a
                            // document other than the one that owns it.
                            tempNode = docConfigDoc.ImportNode(nodeOS390Opt, true);
                            if (null != tempNode)
                            {
                                docConfigDoc.DocumentElement.AppendChild(tempNode);
                                try
                                {
                                    // Errors from the script call are caught here so that
                                    // errorMessage carries the message and the caller still gets
                                    // the list.
                                    paramArray = ExecuteScript(script, docConfigDoc.OuterXml, out errorMessage);

                                }
                                catch (Exception e)
                                {
                                    errorMessage = e.Message;
                                }
                            }
                        }
                        else
                        {
                            // This fallback runs only when the declaration could not be created.
                            // The script then runs through the base class without the mainframe
                            // options.
                            paramArray = base.ExecuteScript(script, transactionOption, out errorMessage);
                        }
                    }
                    else
                    {
                        paramArray = base.ExecuteScript(script, transactionOption, out errorMessage);
                    }
                }
                else
                {
                    paramArray = base.ExecuteScript(script, transactionOption, out errorMessage);
                }


                
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }

            return paramArray;
        }

		/// <summary>
		/// Returns 0 when a CREATE, DROP or ALTER REBUILD procedure statement was sent to the build
		/// utility. Returns -1 for any other statement when OS390OPTIONS is present, which tells
		/// the caller to use the base execution path. Without OS390OPTIONS, the command runs
		/// directly.
		/// </summary>
		protected internal override int ExecuteCommand(VSCommand vsCmd, String config)
		{
            if (config.Contains("OS390OPTIONS"))
            {
                DataSet returnCode = null;
                bool executedSuccessfully = false;
                String sql = vsCmd.DbCommandInst.CommandText;
                bool bStatus = false;
                // The statement is copied because getActionType trims it down to the bare
                // procedure name by reference, and the full text is still needed in sql.
                String procName = String.Copy(sql);
                SPBuildOptions options = SPBuildOptions.NONE;

                if (getActionType(ref procName, ref options))
                {

                    // The build utility's level is queried only until the first success, after
                    // which the flag is cleared. A failed query throws and leaves the flag set, so
                    // the query is tried again on the next call.
                    if (bTestForBuildUtility)
                    {
                        XmlDocument doc = null;

                        doc = new XmlDocument();
                        doc.LoadXml(config);

                        returnCode = executeSQL390(vsCmd, null, null, doc, SPBuildOptions.QUERYLEVEL);

                        bStatus = getExecStatus(vsCmd);

                        if (bStatus == false)
                        {
                            if (null != returnCode)
                            {
                                // The utility's result set, as XML, becomes the exception text so
                                // the caller can see what the server returned.
                                throw new Exception(returnCode.GetXml());
                            }
                            else
                            {
                                throw new Exception(CNLS.loadString("GeneralError"));
                            }
                        }
                        else
                        {
                            bTestForBuildUtility = false;
                            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, bTestForBuildUtility.ToString());
                            VsaiDB2Trace.FncData(671, 1, bTestForBuildUtility.ToString());
                        }
                    }

                    returnCode = null;
                    // getActionType runs again inside this call on the untouched sql, because
                    // procName above has already been reduced by reference.
                    bStatus = handle390SPOperations(vsCmd, sql, config, out returnCode,ref executedSuccessfully);

                    if (bStatus == false && returnCode != null)
                    {
                        String sKeyList;
                        // A readable summary of the result is thrown when one can be built.
                        // Otherwise the failure is traced and the result set, as XML, is thrown.
                        sKeyList = displayMeaningfulRes(returnCode);
                        if (StringUtil.bIsStringValid(sKeyList))
                        {                           
                            throw new Exception(sKeyList);
                        }
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, returnCode.GetXml());
                        VsaiDB2Trace.FncData(671, 2, returnCode.GetXml());
                        throw new Exception(returnCode.GetXml());
                    }
                
                }
                else
                {
                    //Go to the base class Execute Command.
                    return -1;
                }

                return 0;
            }
            else
            {
                // Input checks happen only on this path. The OS390OPTIONS path reads vsCmd before
                // checking it.
                if (vsCmd == null || vsCmd.DbCommandInst.CommandText == null || vsCmd.DbCommandInst.CommandText.Length == 0)
                {
                    throw new ArgumentException("ExecuteCommand");
                }

                return vsCmd.ExecuteCommand();

            }
		}

		/// <summary>
		/// The OS390OPTIONS section from this connection's settings is spliced into the given
		/// config before the task runs. Returns the task's status text, or null if the task could
		/// not be created or any step threw, because all exceptions are swallowed.
		/// </summary>
		public override String ExecuteScript(string script, string config)
		{
			if (script == null || script.Length == 0)
			{
				throw new ArgumentException("ExecuteScript");
			}

			String opStatus = null;
            String configToUse = config;
			
			try
            {
                //Use ExecuteScript instead of Command to add OS390Options and other options.

                //First check if there are any options that need to be replaced in config.
                String sConfigXml = GetXml();
                if ((null != sConfigXml) && (sConfigXml.Length != 0))
                {
                    XmlDocument xmlConfigDocument = new XmlDocument();
                    xmlConfigDocument.LoadXml(sConfigXml);
                    XmlNode nodeOS390Opt = xmlConfigDocument.DocumentElement.SelectSingleNode("OS390OPTIONS");
                    if (null != nodeOS390Opt)
                    {
                        XmlDocument docConfigDoc = new XmlDocument();
                        XmlDeclaration xmldecl;
                        xmldecl = docConfigDoc.CreateXmlDeclaration("1.0", "UTF-16", "");
                        if (null != xmldecl)
                        {
                            //CDBA21-14
                            docConfigDoc.AppendChild(xmldecl);
                            XmlNode docElemConfigNode = docConfigDoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");

                            docConfigDoc.AppendChild(docElemConfigNode);
                            XmlNode tempNode = null;

                            tempNode = docConfigDoc.ImportNode(nodeOS390Opt, true);
                            if (null != tempNode)
                            {
                                docConfigDoc.DocumentElement.AppendChild(tempNode);
                                // The string search depends on the new root being written as a
                                // plain "<CONFIG>" start tag, without attributes or a namespace.
                                int nIndexOfOldConfig = docConfigDoc.OuterXml.IndexOf("<CONFIG>");

                                if (nIndexOfOldConfig >= 0)
                                {
                                    // Everything after "<CONFIG>" is kept, including the closing
                                    // "</CONFIG>". For example, "<?xml
                                    // ...?><CONFIG><OS390OPTIONS>..</OS390OPTIONS></CONFIG>"
                                    // yields "<OS390OPTIONS>..</OS390OPTIONS></CONFIG>".
                                    String nodeOuterXml = docConfigDoc.OuterXml.Substring(nIndexOfOldConfig + "<CONFIG>".Length,
                                            docConfigDoc.OuterXml.Length - nIndexOfOldConfig - "<CONFIG>".Length);

                                    // The caller's config is cut at its last "</CONFIG>" and the
                                    // extracted text is appended, so the options become the last
                                    // child and the closing tag comes back from the extracted
                                    // text. For example, "<CONFIG><A/></CONFIG>" becomes
                                    // "<CONFIG><A/><OS390OPTIONS>..</OS390OPTIONS></CONFIG>". The
                                    // config must contain "</CONFIG>", otherwise Substring throws
                                    // and the method returns null.
                                    configToUse = config.Substring(0, config.LastIndexOf("</CONFIG>")) + nodeOuterXml;
                                }
                            }
                        }
                    }
                }

                TaskServerDataAccess taskServerDA = new TaskServerDataAccess();

                TaskExecuteScript taskExecScript = taskServerDA.createTaskExecuteScript(script, configToUse, VSServiceProvider.TaskManagerInst, this);

                if (null != taskExecScript)
                {
                    taskExecScript.RunSync(out opStatus);
                }
            }
            catch (Exception)
            {
            }
			return opStatus;
		}

		/// <summary>
		/// Runs the script through the base class when the settings are empty or lack OS390OPTIONS.
		/// </summary>
		public override String ExecuteScript(string script)
		{
			String sConfigXml = GetXml();
			if ((null != sConfigXml) && (sConfigXml.Length != 0))
			{
				XmlDocument xmlConfigDocument = new XmlDocument();
				xmlConfigDocument.LoadXml(sConfigXml);
				XmlNode nodeOS390Opt = xmlConfigDocument.DocumentElement.SelectSingleNode("OS390OPTIONS");
				if (null != nodeOS390Opt)
				{
					XmlDocument docConfigDoc = new XmlDocument();
					XmlDeclaration xmldecl;
					xmldecl = docConfigDoc.CreateXmlDeclaration("1.0", "UTF-16", "");
					if (null != xmldecl)
					{
						docConfigDoc.AppendChild(xmldecl);
						XmlNode docElemConfigNode = docConfigDoc.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), "");

						docConfigDoc.AppendChild(docElemConfigNode);
						XmlNode tempNode = null;

						tempNode = docConfigDoc.ImportNode(nodeOS390Opt, true);
						if (null != tempNode)
						{
							docConfigDoc.DocumentElement.AppendChild(tempNode);

                            VsaiDB2Trace.FncData(672, 1, script);
                            VsaiDB2Trace.FncData(672, 2, docConfigDoc.OuterXml);
							return this.ExecuteScript(script, docConfigDoc.OuterXml);
						}
					}
					else
					{
                        VsaiDB2Trace.FncData(672, 3, script);
						return this.ExecuteScript(script, null);
					}
				}
			}
			return base.ExecuteScript(script);
		}

		/// <summary>
		/// Turns the build utility's result set into lines of the form "element : text". It returns
		/// null when the data set is null or its XML cannot be parsed.
		/// </summary>
		private String displayMeaningfulRes(DataSet ds)
		{
			String keyList = null;

			if (ds != null)
			{
                XmlDocument doc = new XmlDocument();
                if (XmlUtil.bIsValidXml(ds.GetXml(), out doc))
                {

                    XmlNodeList nodeList = doc.DocumentElement.ChildNodes;

                    if (null != nodeList)
                    {

                        keyList = CNLS.loadString("SeeErrorDetails") + "\r\n";

                        foreach (XmlNode xItem in nodeList)
                        {
                            if (null != xItem)
                            {
                                String sKey = xItem.Name + " : ";
                                foreach (XmlNode sPath in xItem)
                                {
                                    if (null != sPath)
                                    {
                                        // A child named CacheElem.EmptyString with no text clears
                                        // the line built so far, so that entry is left out unless
                                        // later children add text.
                                        if (String.Compare(CacheElem.EmptyString.ToString(), sPath.Name) == 0 && (!StringUtil.bIsStringValid(sPath.InnerText)))
                                        {
                                            sKey = "";
                                        }
                                        else
                                        {
                                            sKey += sPath.InnerText + "\r\n";
                                        }
                                    }

                                }

                                if (StringUtil.bIsStringValid(sKey))
                                {
                                    keyList += sKey;
                                }
                            }
                        }
                    }
                }
			}
            return keyList;
		}

		/// <summary>
		/// Reduces the statement by reference to the procedure name and reports the action in
		/// buildOptions. For example, "CREATE PROCEDURE S.P (IN X INT)" gives "S.P" and BUILD. It
		/// returns true only when a PROCEDURE name follows. A statement of another kind leaves
		/// buildOptions as NONE, but it still returns true if it begins with "PROCEDURE".
		/// </summary>
		private bool getActionType(ref String parseStmt, ref SPBuildOptions buildOptions)
		{
			bool sqlResult = false;
			char[] seps = { ' ' };
			string[] tokens = null;

            try
            {
                if (parseStmt != null && parseStmt.Length != 0)
                {
                    parseStmt = parseStmt.Trim();
                    if (parseStmt != null && parseStmt.Length != 0)
                    {
                        tokens = parseStmt.Split(seps, 2);
                        if (null != tokens && tokens.Length != 0 && tokens[0] != null && tokens[0].Length != 0)
                        {
                            if (String.Compare(tokens[0], "CREATE", true) == 0)
                            {
                                buildOptions = SPBuildOptions.BUILD;
                                // 6 is the length of "CREATE". Only the keyword is removed, and
                                // the check for "PROCEDURE" happens below.
                                parseStmt = parseStmt.Substring(6);
                            }
                            else if (String.Compare(tokens[0], "DROP", true) == 0)
                            {
                                // 4 is the length of "DROP". DESTROY is set only when something
                                // follows the keyword.
                                parseStmt = parseStmt.Substring(4);
                                parseStmt = parseStmt.Trim();
                                if (parseStmt != null && parseStmt.Length != 0)
                                {
                                    buildOptions = SPBuildOptions.DESTROY;
                                }
                            }
                            else
                            {
                                try
                                {
                                    // This split can produce fewer than four tokens. The resulting
                                    // index errors are caught below, so short statements are
                                    // simply not treated as ALTER REBUILD.
                                    tokens = parseStmt.Split(seps, 5);
                                    if (String.Compare(tokens[0], "ALTER", true) == 0 && String.Compare(tokens[1], "REBUILD", true) == 0 && String.Compare(tokens[2], "PROCEDURE", true) == 0)
                                    {
                                        buildOptions = SPBuildOptions.ALTER_REBUILD;
                                        // 13 is the length of "ALTER REBUILD", so this cut assumes
                                        // exactly one space between the words.
                                        parseStmt = parseStmt.Substring(13);
                                    }
                                    else if (String.Compare(tokens[0], "ALTER", true) == 0 && String.Compare(tokens[1], "REBUILD", true) == 0 && String.Compare(tokens[2], "DEBUG", true) == 0 && String.Compare(tokens[3], "PROCEDURE", true) == 0)
                                    {
                                        buildOptions = SPBuildOptions.ALTER_REBUILD_DEBUG;
                                        // 19 is the length of "ALTER REBUILD DEBUG", so this cut
                                        // also assumes single spaces.
                                        parseStmt = parseStmt.Substring(19);
                                    }
                                }
                                catch
                                {
                                    // do nothing
                                }
                            }
                        }

                        if (parseStmt != null && parseStmt.Length != 0)
                        {
                            parseStmt = parseStmt.Trim();
                            if (parseStmt != null && parseStmt.Length != 0)
                            {
                                tokens = parseStmt.Split(seps, 2);
                                if (null != tokens && tokens.Length != 0 && tokens[0] != null && tokens[0].Length != 0 && String.Compare(tokens[0], "PROCEDURE", true) == 0)
                                {
                                    parseStmt = parseStmt.Substring("PROCEDURE".Length);
                                    if (parseStmt != null && parseStmt.Length != 0)
                                    {
                                        parseStmt = parseStmt.Trim();
                                        if (parseStmt != null && parseStmt.Length != 0)
                                        {
                                            // The name ends at a space, a newline or "(". Text
                                            // with none of these is used whole as the name. A tab
                                            // or carriage return does not end the name.
                                            char[] nameEnd = { ' ', '\n', '(' };
                                            int nameEndIndex = parseStmt.IndexOfAny(nameEnd);
                                            // An index of 0 would mean an empty name, so in that
                                            // case the method reports false.
                                            if (nameEndIndex > 0)
                                            {
                                                parseStmt = parseStmt.Substring(0, nameEndIndex);
                                                if (parseStmt != null && parseStmt.Length != 0)
                                                {
                                                    parseStmt = parseStmt.Trim();
                                                    if (parseStmt != null && parseStmt.Length != 0)
                                                    {
                                                        sqlResult = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                sqlResult = true;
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
                sqlResult = false;
            }

			return sqlResult;
		}

		/// <summary>
		/// Reads the build utility's outcome from the 13th parameter, RESULT_CODE, which is set up
		/// last by executeSQL390. It throws when the command does not have exactly those 13
		/// parameters.
		/// </summary>
		private bool getExecStatus(VSCommand vsCmd)
		{
            TraceSwitch zSeriesSwitch = VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries);
            VSTrace.EnterIf((zSeriesSwitch == null) ? false : zSeriesSwitch.TraceInfo);

			bool statusValue = false;
			try
			{
                if (vsCmd == null)
                {
                    VSTrace.WriteLineIf((zSeriesSwitch == null) ? false : zSeriesSwitch.TraceError, "vsCmd == null");
                    VsaiDB2Trace.FncData(670, 1, "vsCmd == null");
                    throw new ArgumentNullException("vsCmd");
                }

                if (vsCmd.DbCommandInst.Parameters.Count == 13)
                {
                    // Check the return code of the build utility
                    decimal sp_ReturnCode = Convert.ToDecimal(vsCmd.DbCommandInst.Parameters[12].Value, System.Globalization.CultureInfo.InvariantCulture);

                    // Return codes 0 and 4 count as success, as does any value from 1.15 to 1.21
                    // inclusive. The value is converted to decimal, so a non-numeric result
                    // throws.
                    statusValue = (sp_ReturnCode == 4 || sp_ReturnCode == 0 || ((sp_ReturnCode >= 1.15m) && (sp_ReturnCode <= 1.21m)));
                }
                else
                {
                    VSTrace.WriteLineIf((zSeriesSwitch == null) ? false : zSeriesSwitch.TraceError, string.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                    VsaiDB2Trace.FncData(670, 2, string.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
                    throw (new Exception(CNLS.loadString("GeneralError")));
                }
			}
			finally
			{
                VSTrace.ExitIf(zSeriesSwitch == null ? false : zSeriesSwitch.TraceInfo);
			}
			return statusValue;
		}

        /// <summary>
        /// Calls SYSPROC.WLM_REFRESH for the given workload environment and appends its OUTPUT text
        /// to errMessage after a space.
        /// </summary>
        public override void handleWLMRefresh(VSCommand vsCmd, string wlmEnvName, out string errMessage)
		{
			errMessage = "";

            // This captures the type before it is set to StoredProcedure, so the restore
            // at the end puts the original type back on the command.
            CommandType origCommandType = vsCmd.DbCommandInst.CommandType;

            vsCmd.DbCommandInst.CommandText = "SYSPROC.WLM_REFRESH";
            vsCmd.DbCommandInst.CommandType = System.Data.CommandType.StoredProcedure;

            vsCmd.DbCommandInst.Parameters.Clear();

            // WLM environment name parameter
            DB2Parameter paramWLMName = new DB2Parameter();
            paramWLMName.DB2Type = DB2Type.VarChar;
            paramWLMName.Direction = ParameterDirection.Input;
            paramWLMName.Value = wlmEnvName;
            paramWLMName.Size = 32;

            vsCmd.DbCommandInst.Parameters.Add(paramWLMName);

            // type param
            DB2Parameter paramType = new DB2Parameter();
            paramType.DB2Type = DB2Type.VarChar;
            paramType.Size = 4;
            paramType.Direction = ParameterDirection.Input;
            // The type argument is four blanks, filling its VARCHAR(4) width.
            paramType.Value = "    ";

            vsCmd.DbCommandInst.Parameters.Add(paramType);

            //Last parameter OUTPUT is a string.
            DB2Parameter paramOutput1 = new DB2Parameter();
            paramOutput1.DB2Type = DB2Type.VarChar;
            paramOutput1.Size = 120;
            paramOutput1.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(paramOutput1);

            //Last parameter MESSAGE_RETURN_CODE is a integer.
            DB2Parameter paramOutput2 = new DB2Parameter();
            paramOutput2.DB2Type = DB2Type.Integer;
            paramOutput2.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(paramOutput2);


            DataTable dataTable = vsCmd.GetDataTable();
            DataSet returnCode = null;

            if (dataTable.DataSet == null)
            {
                returnCode = new DataSet();
                returnCode.Tables.Add(dataTable);
            }
            else
            {
                returnCode = dataTable.DataSet;
            }

            if (returnCode != null && returnCode != null && returnCode.Tables.Count != 0 && returnCode.Tables["OUTPUT"] != null && returnCode.Tables["OUTPUT"].Rows.Count != 0)
            {
                DataRow dataRow = returnCode.Tables["OUTPUT"].Rows[0];
                if (dataRow["OUTPUT"] != null && dataRow["OUTPUT"] != DBNull.Value)
                {
                    errMessage = errMessage + " " + (string)dataRow["OUTPUT"];
                }
            }

            //restore to original values
            vsCmd.DbCommandInst.CommandType = origCommandType;
        }

        /// <summary>
        /// Works out the action from the statement and sends it to the build utility. In debug
        /// mode, a plain BUILD is turned into BUILD_DEBUG. bHandled is set only when the utility
        /// reports success.
        /// </summary>
        private bool handle390SPOperations(VSCommand vsCmd, String statementToExecute, String config, out DataSet ds, ref bool bHandled)
		{
            bool status = false;
            bHandled = false;
            ds = null;

			if (statementToExecute == null || statementToExecute.Length==0
				|| config==null || config.Length == 0)
			{
                return status;
			}

			String procName = statementToExecute;

			SPBuildOptions options = SPBuildOptions.NONE;

			status = getActionType(ref procName, ref options);
			if (false == status)
			{
				return status;
			}

			if (isDebugMode(config))
			{
				// Only CREATE is switched to its debug variant. DROP and ALTER REBUILD keep the
				// option they were parsed with.
				if (options == SPBuildOptions.BUILD) 
					options = SPBuildOptions.BUILD_DEBUG;
			}

			status = perform390Handling(vsCmd, statementToExecute, procName, config, options, out ds);
			if (status)
			{
				bHandled = true;
			}

			return status;
		}

        private bool perform390Handling(VSCommand vsCmd, String statementToExecute, String procName, String config, SPBuildOptions buildOption, out DataSet ds)
		{
			bool returnCode = false;
            ds = null;
			if (statementToExecute == null || statementToExecute.Length == 0 || procName == null || procName.Length == 0
				|| config==null || config.Length == 0)
			{
				return returnCode;
			}

			XmlDocument doc = null;
	    
			doc = new XmlDocument();
			doc.LoadXml(config);

			// build to use all the default values with schema name specified
			ds = executeSQL390(vsCmd, statementToExecute, procName, doc, buildOption);

			returnCode = getExecStatus(vsCmd);

			return returnCode;
		}

        /// <summary>
        /// Calls the build utility with 13 positional arguments. Their order must match the
        /// placeholders, and the 13th must stay the output RESULT_CODE that getExecStatus reads.
        /// The method returns null for NONE, for a missing procedure name (except in QUERYLEVEL),
        /// for a build without a config document, and in validate-only mode.
        /// </summary>
        public DataSet executeSQL390(VSCommand vsCmd, String sql, String procName, XmlDocument doc, SPBuildOptions buildOptions)
		{
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);
            VsaiDB2Trace.FncEntry(669);

			DataSet returnCode = null;

			if (SPBuildOptions.NONE == buildOptions)
			{
				return returnCode;
			}

			if (SPBuildOptions.QUERYLEVEL != buildOptions)
			{
				if (procName == null || procName.Length == 0)
				{
					return returnCode;
				}
			}

			if (SPBuildOptions.BUILD == buildOptions ||
				SPBuildOptions.REBUILD == buildOptions ||
				SPBuildOptions.BUILD_DEBUG == buildOptions)
			{
				if (null == doc)
				{
					return returnCode;
				}
			}

			DataConnZ dataConn = DataConn as DataConnZ;

			String prefix = CacheElem.CONFIG + "/" + Options390.OS390OPTIONS + "/";
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, prefix);
			VsaiDB2Trace.FncData(669, 17, prefix);

			if (doc != null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, doc.OuterXml);
				VsaiDB2Trace.FncData(669, 16, doc.OuterXml);
			}

			String extraInfo = null;

			if (doc != null)
			{
				extraInfo = XmlUtil.getXmlForTag(doc, prefix + Options390.BUILD_UTILITY);
			}
			// The procedure to call comes from the BUILD_UTILITY option, then from the user
			// setting, then from SYSPROC.DSNTPSMP.
			String sStatementToExecute = "CALL ";
			if (extraInfo != null && extraInfo.Length != 0)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, extraInfo);
				sStatementToExecute += extraInfo;
				VsaiDB2Trace.FncData(669, 15, sStatementToExecute);
			}
			else
			{
				bool bUtilUserSettingsValid = UserSettingsUtil.get390BuildUtility(out extraInfo);
				if (false == bUtilUserSettingsValid || null == extraInfo || extraInfo.Length == 0)
				{
					extraInfo = "SYSPROC.DSNTPSMP";
				}

				sStatementToExecute += extraInfo;
			}
						
			sStatementToExecute += " (?,?,?,?,?,?,?,?,?,?,?,?,?)";
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, sStatementToExecute);
			VsaiDB2Trace.FncData(669, 14, sStatementToExecute);

			System.Data.Common.DbParameterCollection dParams = vsCmd.DbCommandInst.Parameters;
			dParams.Clear();

			//IN VARCHAR(20) OPTION 
			DB2Parameter parameterOption = new DB2Parameter();
			parameterOption.DB2Type = DB2Type.VarChar;
			parameterOption.Size = 20;
			parameterOption.Direction = ParameterDirection.Input;
			// The enum name itself, such as "BUILD" or "DESTROY", is the option word sent to the
			// utility, so renaming enum members changes what is sent.
			parameterOption.Value = buildOptions.ToString();
			dParams.Add(parameterOption);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterOption.Value);
			VsaiDB2Trace.FncData(669, 13, (string)parameterOption.Value);

			//IN VARCHAR(27) PROCEDURE
			DB2Parameter parameterSP = new DB2Parameter();
			parameterSP.DB2Type = DB2Type.VarChar;
			parameterSP.Size = 27;
			parameterSP.Direction = ParameterDirection.Input;
			if (null != procName && 0 != procName.Length)
			{
				int len = 0;
				len = procName.IndexOf(".");
                
                //The search arguments are null due to an exception at the build utility side (CDBA23-32)
                if (len>0) // > -1!
				{
					parameterSP.Value = procName;					
				}
				else if (dataConn.Options.BuildOwner != null &&
					dataConn.Options.BuildOwner.Length!=0)  //build_owner specified in the server profile
				{
					parameterSP.Value = dataConn.Options.BuildOwner + "." + procName;
				}
				else //user id
				{
					if (dataConn.UserName != null && dataConn.UserName.Length != 0)
					{
						parameterSP.Value = dataConn.UserName + "." + procName;
					}
				}
			}
			else
			{
				parameterSP.Value = "";
			}	
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterSP.Value);
			VsaiDB2Trace.FncData(669, 12, (string)parameterSP.Value);
			
			dParams.Add(parameterSP);

			//IN VARCHAR(32K) DDL 
			DB2Parameter parameterDDL = new DB2Parameter();
			parameterDDL.DB2Type = DB2Type.VarChar;
			parameterDDL.Size = 32672;
			parameterDDL.Direction = ParameterDirection.Input;
			if (SPBuildOptions.BUILD == buildOptions ||
				SPBuildOptions.REBUILD == buildOptions ||
				SPBuildOptions.BUILD_DEBUG == buildOptions)
			{
				parameterDDL.Value = sql;
			}
			else if (SPBuildOptions.ALTER_REBUILD == buildOptions)
			{
				// This turns "ALTER REBUILD PROCEDURE X ..." into "CREATE PROCEDURE X ..." by
				// replacing the first 13 characters.
				sql = "CREATE" + sql.Substring(13);
				parameterDDL.Value = sql;
			}
			else if (SPBuildOptions.ALTER_REBUILD_DEBUG == buildOptions)
			{
				// This turns "ALTER REBUILD DEBUG PROCEDURE X ..." into "CREATE PROCEDURE X ..."
				// by replacing the first 19 characters.
				sql = "CREATE" + sql.Substring(19);
				parameterDDL.Value = sql;
			}
			else
			{
				parameterDDL.Value = "";
			}
			dParams.Add(parameterDDL);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterDDL.Value);
			VsaiDB2Trace.FncData(669, 11, (string)parameterDDL.Value);
		
			//IN VARCHAR(1K) FAILED_SQL
			DB2Parameter parameterFAILSQL = new DB2Parameter();
			parameterFAILSQL.DB2Type = DB2Type.VarChar;
			parameterFAILSQL.Size = 1024;
			parameterFAILSQL.Direction = ParameterDirection.Input;
			if (doc != null)
			{
				// extraInfo is reused for each option. When doc is null, every option receives the
				// value left over from the BUILD_UTILITY lookup or the user setting.
				extraInfo = XmlUtil.getXmlForTag(doc, prefix + Options390.FAILED_SQL);
			}
			if (extraInfo != null && extraInfo.Length != 0)
			{
				parameterFAILSQL.Value = extraInfo;
			}
			else
			{
                parameterFAILSQL.Value = "";
			}
			dParams.Add(parameterFAILSQL);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterFAILSQL.Value);
			VsaiDB2Trace.FncData(669, 10, (string)parameterFAILSQL.Value);
			
			//IN VARCHAR(225) SCHEMA
			DB2Parameter parameterSchema = new DB2Parameter();
			parameterSchema.DB2Type = DB2Type.VarChar;
			parameterSchema.Size = 225;
			parameterSchema.Direction = ParameterDirection.Input;
			if (doc != null)
			{
				extraInfo = (XmlUtil.getXmlForTag(doc, prefix + Options390.SCHEMA));
			}
			if (extraInfo != null && extraInfo.Length != 0)
			{
				parameterSchema.Value = extraInfo;
			}
			else
			{
				parameterSchema.Value = "";
			}
			dParams.Add(parameterSchema);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterSchema.Value);
			VsaiDB2Trace.FncData(669, 9, (string)parameterSchema.Value);
					
			//IN VARCHAR(225) OPTIONS_FILE
			DB2Parameter parameterOptFile = new DB2Parameter();
			parameterOptFile.DB2Type = DB2Type.VarChar;
			parameterOptFile.Size = 225;
			parameterOptFile.Direction = ParameterDirection.Input;
			if (doc != null)
			{
				extraInfo = XmlUtil.getXmlForTag(doc, prefix + Options390.OPTIONS_FILE);
			}
            if (extraInfo != null && extraInfo.Length != 0)
			{
				parameterOptFile.Value = extraInfo;
			}
			else
			{
				parameterOptFile.Value = "";
			}
			dParams.Add(parameterOptFile);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterOptFile.Value);
			VsaiDB2Trace.FncData(669, 8, (string)parameterOptFile.Value);
			
			//IN VARCHAR(225) SECQUALIFIER
			DB2Parameter parameterSecqualifier = new DB2Parameter();
			parameterSecqualifier.DB2Type = DB2Type.VarChar;
			parameterSecqualifier.Size = 225;
			parameterSecqualifier.Direction = ParameterDirection.Input;
			if (doc != null)
			{
				extraInfo = XmlUtil.getXmlForTag(doc, prefix + Options390.SECONDARY_FORMALIZER);
			}
			if (extraInfo != null && extraInfo.Length != 0)
			{
				parameterSecqualifier.Value = extraInfo;
			} 
			else 
			{
                parameterSecqualifier.Value = "";
			}
			dParams.Add(parameterSecqualifier);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterSecqualifier.Value);
			VsaiDB2Trace.FncData(669, 7, (string)parameterSecqualifier.Value);
				
			//IN VARCHAR(225) BUILD_SCRIPT
			DB2Parameter parameterBuildScript = new DB2Parameter();
			parameterBuildScript.DB2Type = DB2Type.VarChar;
			parameterBuildScript.Size = 225;
			parameterBuildScript.Direction = ParameterDirection.Input;		
			if (doc != null)
			{
				extraInfo = XmlUtil.getXmlForTag(doc, prefix + Options390.FORMALIZER);
			}
            if (extraInfo != null && extraInfo.Length != 0)
			{
				parameterBuildScript.Value = extraInfo;
			}
			else
			{
                parameterBuildScript.Value = "";
			}
			dParams.Add(parameterBuildScript);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterBuildScript.Value);
			VsaiDB2Trace.FncData(669, 6, (string)parameterBuildScript.Value);
			
			//IN VARCHAR(32K) RUN_COMMANDS
			DB2Parameter parameterRunCommands = new DB2Parameter();
			parameterRunCommands.DB2Type = DB2Type.VarChar;
            parameterRunCommands.Size = 32672;
			parameterRunCommands.Direction = ParameterDirection.Input;
			parameterRunCommands.Value = "";
            dParams.Add(parameterRunCommands);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterRunCommands.Value);
			VsaiDB2Trace.FncData(669, 5, (string)parameterRunCommands.Value);
						
            //IN VARCHAR(80) MODE
			DB2Parameter parameterMode = new DB2Parameter();
			parameterMode.DB2Type = DB2Type.VarChar;
			parameterMode.Size = 80;
			parameterMode.Direction = ParameterDirection.Input;
			parameterMode.Value = "";
			dParams.Add(parameterMode);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterMode.Value);
			VsaiDB2Trace.FncData(669, 4, (string)parameterMode.Value);
						
			//IN VARCHAR(8)BUILD_OWNER
			DB2Parameter parameterBuildOwner = new DB2Parameter();
			parameterBuildOwner.DB2Type = DB2Type.VarChar;
			parameterBuildOwner.Size = 8;
			parameterBuildOwner.Direction = ParameterDirection.Input;
			// The owner comes from the server profile first, then from the BUILD_OWNER option
			// text, then from the user name.
			if (dataConn.Options.BuildOwner != null && dataConn.Options.BuildOwner.Length != 0)
			{
				parameterBuildOwner.Value = dataConn.Options.BuildOwner;
			}	       
            else if (doc != null && doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER") != null && doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild != null)
            {
                parameterBuildOwner.Value = doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild.Value;
            }
            else if (dataConn.UserName != null && dataConn.UserName.Length != 0)
			{
				parameterBuildOwner.Value = dataConn.UserName;
			}
			else
			{
                parameterBuildOwner.Value = "";
			}
			dParams.Add(parameterBuildOwner);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterBuildOwner.Value);
			VsaiDB2Trace.FncData(669, 3, (string)parameterBuildOwner.Value);

			//IN VARCHAR(18)BUILD_UTILITY
			DB2Parameter parameterBuildUtil = new DB2Parameter();
			parameterBuildUtil.DB2Type = DB2Type.VarChar;
			parameterBuildUtil.Size = 18;
			parameterBuildUtil.Direction = ParameterDirection.Input;
			if (doc != null)
			{
				extraInfo = XmlUtil.getXmlForTag(doc, prefix + Options390.BUILD_UTILITY);
			}
            if (extraInfo != null && extraInfo.Length != 0)
			{
				parameterBuildUtil.Value = extraInfo;
			}
			else
			{
				// The BUILD_UTILITY argument defaults to SYSPROC.DSNTPSMP even when the user
				// setting chose a different procedure for the CALL above.
				parameterBuildUtil.Value = "SYSPROC.DSNTPSMP";
			}
			dParams.Add(parameterBuildUtil);
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, (string)parameterBuildUtil.Value);
			VsaiDB2Trace.FncData(669, 2, (string)parameterBuildUtil.Value);

            //OUT VARCHAR(225) RESULT_CODE 
			DB2Parameter parameterResultCode = new DB2Parameter();
			parameterResultCode.DB2Type = DB2Type.VarChar;
			parameterResultCode.Size = 225;
			parameterResultCode.Direction = ParameterDirection.Output;
			dParams.Add(parameterResultCode);

			vsCmd.DbCommandInst.CommandText = sStatementToExecute;

            // The statement runs only in execute mode. In any other mode it is only validated, and
            // the result is appended to SQLValidateResult, so getExecStatus then reads an output
            // parameter that was never set by a call.
            if (VSDbCommandInstOption.Execute == vsDbCommandInstOption)
			{
				DataTable tempTable = vsCmd.GetDataTable();
				if (tempTable.DataSet == null)
				{
					returnCode = new DataSet();
					returnCode.Tables.Add(tempTable);
				}
				else
				{
					returnCode = tempTable.DataSet;
				}
			}
			else 
			{
				if (null == SQLValidateResult)
				{
					SQLValidateResult = new StringBuilder();
				}
					
				SQLValidateResult.Append(vsCmd.ValidateSQL());
			}

			if (returnCode != null)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, returnCode.GetXml());
				VsaiDB2Trace.FncData(669, 1, returnCode.GetXml());
			}
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceInfo);

			return returnCode;
		}

		public override void InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
		{
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "InitializeConnection -> VSConnectionDB2.cs");
     
			base.InitializeConnection(vsProvider, dbConnection);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "InitializeConnection -> base.InitializeConnection");

			// DataConnZ is created only after base initialization, so it replaces any data
			// connection the base class set up.
			DataConn = new DataConnZ(this, "DB2", "08.01.0005");
            procFolderProvider = new ProcedureZv8(this);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo);
		}

        /// <summary>
        /// InitializeDebug - Zseries
        /// Do additional work, for a connection, to initialize and manage session identification info that goes to the debug daemon.
        /// </summary>
        /// <param name="sessionID">
        /// Id value that identifies a session on the debug daemon.
        /// </param>
        /// <param name="setSessionCommand">
        /// Always returned as null for this class of database server.
        /// </param>
        /// <param name="cleanupSessionCommand">
        /// Always returned as null for this class of database server.
        /// </param>
        /// <param name="daemonHost">
        /// Returns as output the current IP or other network identification that the debug daemon should use for its network connections.
        /// </param>
        /// <param name="daemonPort">
        /// Returns as output the current IP port that the debug daemon should use for network connections.
        /// </param>
        public override void InitializeDebug(int sessionID, out VSCommand setSessionCommand, out VSCommand cleanupSessionCommand, out string daemonHost, out System.UInt16 daemonPort)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo);

            // Obtain debug daemon network attributes
            daemonHost = null;
            daemonPort = 0;

            // Output values are assigned first so that every out parameter is set before the
            // settings lookups run.
            setSessionCommand = null; //As per recommendation from C++ provider PM 
            cleanupSessionCommand = null; //As per recommendation from C++ provider PM 

            if (!UserSettingsUtil.getDebugDaemonHost(out daemonHost))
            {
                daemonHost = DebuggingSettings.DefaultDaemonHost;
            }

            if (!UserSettingsUtil.getDebugDaemonPort(out daemonPort))
            {
                daemonPort = DebuggingSettings.DefaultDaemonPort;
            }

            // The daemon's location and the session go to the server in the connection's client
            // fields. For example, with host "h", port 8000 and session 5, the values are
            // "DB2DEBUGD-h:8000" and "SESSION-5".
            String appInfo = String.Format("DB2DEBUGD-{0}:{1}", daemonHost, daemonPort);
            String workstation = String.Format("SESSION-{0}", sessionID);

            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo, String.Format("applicationInformation={0}", appInfo));
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo, String.Format("workstation={0}", workstation));
            VsaiDB2Trace.FncData(668, 1, String.Format("applicationInformation={0}", appInfo));
            VsaiDB2Trace.FncData(668, 2, String.Format("workstation={0}", workstation));

            ((DB2Connection)(DbConnectionInst)).ClientApplicationInformation = appInfo;
            ((DB2Connection)(DbConnectionInst)).ClientWorkStation = workstation;

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo);
        }

        #region Connection Features

        public override void SignUpFeatureList()
        {
            //ProviderZSeries specific features
            base.SignUpFeatureList();

            // These object folders are turned off for this server level, after the base list has
            // been registered.
            ListOfFeatures.SetFeature(ProviderFeature.Catalog, SupportEnum.NotSupported); //Need s/p to list databases of a server in one go. Also region qualifier
            ListOfFeatures.SetFeature(ProviderFeature.Schema, SupportEnum.NotSupported);
            ListOfFeatures.SetFeature(ProviderFeature.Table, SupportEnum.NotSupported);
            ListOfFeatures.SetFeature(ProviderFeature.View, SupportEnum.NotSupported);
            ListOfFeatures.SetFeature(ProviderFeature.Trigger, SupportEnum.NotSupported);


            //Table Data Editing: handling of binding parameters.
            ListOfFeatures.SetFeature(ProviderFeature.TableDataEditing, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.ConnectionlessTableDataEditing, SupportEnum.Supported);
        }   

		protected override void InitializeFeatureList()
		{
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo);

            // An entry is added only when its key is absent, so equivalences already set by the
            // base class are kept.
            base.InitializeFeatureList();

			// Initialize the list of equivalent types
			// These are the types that are supported in existing locations. Proc parm pg2, column list pg1, UDF pg1..
			List<string> lSmallint = new List<string>();
			// A SMALLINT can map to SMALLINT, INTEGER, DECIMAL or FLOAT. The reverse does not
			// always hold, so this mapping is not symmetric.
			lSmallint.Add(VSDataType.SQL_TYPE_SMALLINIT);
			lSmallint.Add(VSDataType.SQL_TYPE_INTEGER);
			lSmallint.Add(VSDataType.SQL_TYPE_DECIMAL);
			lSmallint.Add(VSDataType.SQL_TYPE_FLOAT);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_SMALLINIT))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, lSmallint);
			}

			// Integer==> int, decimal, float
			List<string> lInteger = new List<string>();
			lInteger.Add(VSDataType.SQL_TYPE_INTEGER);
			lInteger.Add(VSDataType.SQL_TYPE_DECIMAL);
			lInteger.Add(VSDataType.SQL_TYPE_FLOAT);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_INTEGER))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_INTEGER, lInteger);
			}

			// DECIMAL ==> smallint, int, decimal, float
			List<string> lDecimal = new List<string>();
			lDecimal.Add(VSDataType.SQL_TYPE_SMALLINIT);
			lDecimal.Add(VSDataType.SQL_TYPE_INTEGER);
			lDecimal.Add(VSDataType.SQL_TYPE_DECIMAL);
			lDecimal.Add(VSDataType.SQL_TYPE_FLOAT);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_DECIMAL))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_DECIMAL, lDecimal);
			}

			// Float ==>Float
			List<string> lFloat = new List<string>();
			lFloat.Add(VSDataType.SQL_TYPE_FLOAT);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_FLOAT))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_FLOAT, lFloat);
			}

			// VarChar ==> VarChar, Char
			List<string> lVarChar = new List<string>();
			lVarChar.Add(VSDataType.SQL_TYPE_VARCHAR);
			lVarChar.Add(VSDataType.SQL_TYPE_CHAR);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARCHAR))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARCHAR, lVarChar);
			}

			// Char ==> VarChar, Char
			List<string> lChar = new List<string>();
			lChar.Add(VSDataType.SQL_TYPE_VARCHAR);
			lChar.Add(VSDataType.SQL_TYPE_CHAR);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_CHAR))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_CHAR, lChar);
			}

			// Graphic ==> Graphic, VarGraphic
			List<string> lGraphic = new List<string>();
			lGraphic.Add(VSDataType.SQL_TYPE_GRAPHIC);
			lGraphic.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_GRAPHIC))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, lGraphic);
			}

			// VarGraphic ==> Graphic, VarGraphic
			List<string> lVarGraphic = new List<string>();
			lVarGraphic.Add(VSDataType.SQL_TYPE_GRAPHIC);
			lVarGraphic.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
			if (!ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARGRAPHIC))
			{
				ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, lVarGraphic);
			}
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderZSeries).TraceInfo);
		}
        #endregion

        #region Source Level Debugging

        public override DebuggerCommandBuilder GetDebuggerCommandBuilder()
        {
            // A debugger command builder exists only when attaching for debugging is listed as
            // supported. Otherwise null is returned.
            if (this.ListOfFeatures.IsFeatureSupported(ProviderFeature.DebugAttach))
            {
                return new Zv8UnifiedDebuggerCommandBuilder(this);
            }

            return null;
        }

        #endregion

    }
}
