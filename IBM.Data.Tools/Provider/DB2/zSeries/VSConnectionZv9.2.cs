/*
 * Routes stored-procedure CREATE, ALTER and DROP statements to a server-side build utility when
 * the session configuration holds OS390OPTIONS, and otherwise runs commands directly between SET
 * CURRENT DEBUG MODE statements. On the utility path, ExecuteCommand probes the utility once,
 * determineBuildType and extractProcedureName reduce the statement to a procedure name, and
 * executeDebugOrBuild and executeSProutine reach executeSQL390, which fills thirteen positional
 * parameters. isValidBuildUtilityResult then judges the output parameter. The ExecuteScript
 * overloads merge the stored OS390OPTIONS into the configuration they pass on. Every call
 * overwrites the shared command's text and parameters, and bTestForBuildUtility limits the probe
 * to the first successful run.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;

#endregion

namespace IBM.Data.Tools.Provider.DB2.zSeries 
{
  /// <summary>
  /// Builds on VSConnectionZ, using its GetXml, CreateCommand and DataConn, and adds the
  /// build-utility path for procedure statements.
  /// </summary>
  public class VSConnectionZv9 : VSConnectionZ
  {
    /// <summary>
    /// Utility called when neither the configuration's BUILD_UTILITY nor the user settings name
    /// one; also the fallback for the twelfth call parameter.
    /// </summary>
    private const string DEFAULT_BUILD_UTILITY = "SYSPROC.DSNTPSMP";

    public VSConnectionZv9()
    {
    }

    /// <summary>
    /// Runs a script with the session's stored OS390OPTIONS. It reads the stored configuration XML,
    /// copies that node under a new CONFIG root and passes the serialized result to the
    /// three-argument ExecuteScript overload. When there is no stored configuration or it has no
    /// OS390OPTIONS node, the script runs through base.ExecuteScript. Any exception ends up as its
    /// message in errorMessage instead of propagating.
    /// </summary>
    public override ArrayList ExecuteScript(string script, VSTransactionOption transactionOption, out string errorMessage)
    {
      errorMessage = null;
      ArrayList Error = new ArrayList();

      try
      {
        //---------------------------------------
        // Get Session Configuration if available
        //---------------------------------------
        string cfg = base.GetXml();
        if (cfg != null && cfg.Length > 0)
        {
          XmlDocument doc = new XmlDocument();
          // A null resolver keeps LoadXml from fetching external DTDs or entities.
          doc.XmlResolver = null;
          doc.LoadXml(cfg);

          // Only the OS390OPTIONS child of the stored root is carried over; other stored settings
          // are not passed on.
          XmlNode options = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");

          if (options != null)
          {
            XmlDocument configXml = new XmlDocument();
            // UTF-16 matches the encoding of a .NET string, so the serialized OuterXml can be
            // loaded again from memory without an encoding mismatch.
            XmlDeclaration declaration = configXml.CreateXmlDeclaration("1.0", "UTF-16", String.Empty);

            if (declaration != null)
            {
              configXml.AppendChild(declaration);

              XmlNode configRootNode = configXml.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), String.Empty);
              configXml.AppendChild(configRootNode);
           
              // ImportNode with deep set to true copies the whole options subtree into configXml;
              // a node owned by doc cannot be appended to another document directly.
              XmlNode newOptionsNode = configXml.ImportNode(options, true);
              if (newOptionsNode != null)
              {
                configXml.DocumentElement.AppendChild(newOptionsNode);

                try
                {
                  // If this throws, the message is kept and the list returned is still the empty
                  // one created above.
                  Error = ExecuteScript(script, configXml.OuterXml, out errorMessage);
                }
                catch (Exception e)
                {
                  errorMessage = e.Message;
                }
              }
            }
          }
          else
          {
            Error = base.ExecuteScript(script, transactionOption, out errorMessage);
          }
        }
        else
        {
          Error = base.ExecuteScript(script, transactionOption, out errorMessage);
        }
      }
      catch (Exception e)
      {
        errorMessage = e.Message;
      }

      return Error;
    }

    /// <summary>
    /// Takes one of two paths. When config mentions OS390OPTIONS, the command text is treated as a
    /// procedure statement and sent to the build utility; the result is -1 if it names no procedure
    /// and 0 otherwise. Any other config runs the command directly and returns its own result.
    /// config must be non-null, since Contains is called on it first.
    /// </summary>
    protected override int ExecuteCommand(VSCommand vsCmd, string config)
    {
      if (config.Contains("OS390OPTIONS")) // in this case, we will self format the call to the stored proc.
      {
        DataSet ds = null;
        bool bExecuted = false;

        // The untouched text goes to executeDebugOrBuild, which parses it again; the copy parsed
        // here only serves to reject statements that name no procedure.
        string sqlStatement = vsCmd.DbCommandInst.CommandText;

        String strCommandText = String.Copy(sqlStatement);
        SPBuildOptions bldOption = SPBuildOptions.NONE;
        if (!determineBuildType(ref strCommandText, ref bldOption))
          return -1;

        // The flag is instance state. It is cleared only after a probe succeeds, so a failed probe
        // is repeated on the next build.
        if (bTestForBuildUtility)
        {
          XmlDocument xmlDoc = null;
          xmlDoc = new XmlDocument();
          xmlDoc.XmlResolver = null;
          xmlDoc.LoadXml(config);

          // The probe passes no SQL and no procedure name. executeSQL390 allows that only for
          // QUERYLEVEL, so the utility receives an empty name and empty source.
          ds = executeSQL390(vsCmd, null, null, xmlDoc, SPBuildOptions.QUERYLEVEL);

          // A rejected probe raises the result set's XML as the exception text, or the general
          // error text when no data set came back.
          if (!isValidBuildUtilityResult(vsCmd))
          {
            if (ds == null)
              throw new System.Exception(CNLS.loadString("GeneralError"));

            throw new System.Exception(ds.GetXml());
          }

          bTestForBuildUtility = false;
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, bTestForBuildUtility.ToString()); 
        }

        ds = null;
        // This returns false both when the statement cannot be parsed and when the utility's
        // return code is rejected; ds holds the utility's result only when the call was actually
        // made.
        if (!executeDebugOrBuild(vsCmd, sqlStatement, config, out ds, ref bExecuted))
        {
          if (ds != null)
          {
            // Error text collected from the result rows becomes the exception message, so a
            // rejected build reaches the caller as an exception, not as a return code.
            string sArgs = createScriptError(ds);

            if (StringHelper.HasValue(sArgs))
              throw new System.Exception(sArgs);

            // Without error text the result's XML is traced and thrown.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, ds.GetXml());
            throw new System.Exception(ds.GetXml());
          }
        }

        // 0 is also returned when the code was rejected without a result.
        return 0;
      }
      else // Original call has entered the parameters on their own.
      {
        // On the direct path the command must carry non-empty text; otherwise ArgumentException is
        // thrown.
        if (vsCmd == null || vsCmd.DbCommandInst == null)
          throw new System.ArgumentException("ExecuteCommand");

        if (vsCmd.DbCommandInst.CommandText == null || vsCmd.DbCommandInst.CommandText.Length == 0)
          throw new System.ArgumentException("ExecuteCommand");

        bool bIsDebugMode = isDebugMode(config);

        int irtCode;
        VSCommand tempSetCmd;
        VSCommand tempUnsetCmd;

        try
        {
          if (bIsDebugMode)
          {
            try
            {
              // The mode is set inside the command's own transaction so that it applies to the
              // statement that follows. A failure is only traced, and the command still runs.
              tempSetCmd = base.CreateCommand("SET CURRENT DEBUG MODE ALLOW");
              tempSetCmd.DbCommandInst.CommandType = CommandType.Text;
              tempSetCmd.DbCommandInst.Transaction = vsCmd.DbCommandInst.Transaction;
              tempSetCmd.ExecuteCommand();
            }
            catch (VSCommandException sce)
            {
              VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, sce.ToString());
            }
          }

          irtCode = vsCmd.ExecuteCommand();  
        }
        finally
        {
          // DISALLOW runs in finally on every call, including calls not in debug mode and calls
          // where the command threw, so debug mode is reset after each command. Its own failure is
          // only traced.
          try
          {
            // Turn off debug mode
            tempUnsetCmd = base.CreateCommand("SET CURRENT DEBUG MODE DISALLOW");
            tempUnsetCmd.DbCommandInst.CommandType = CommandType.Text;
            tempUnsetCmd.DbCommandInst.Transaction = vsCmd.DbCommandInst.Transaction;
            tempUnsetCmd.ExecuteCommand();
          }
          catch (VSCommandException sce)
          {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, sce.ToString());
          }
        }
       
        return irtCode;
      }
    }

    #region build with session options
    /// <summary>
    /// Runs a script through a synchronous TaskExecuteScript, with config extended by the session's
    /// stored OS390OPTIONS. A null or empty script throws ArgumentException. A null or empty config
    /// skips the task and uses base.ExecuteScript(script). The task's text result is returned, and
    /// any exception during merging or running is swallowed and yields null.
    /// </summary>
    public override String ExecuteScript(String script, String config)
    {
      if (script == null)
        throw new System.ArgumentException("ExecuteScript");

      if (script.Length == 0)
        throw new System.ArgumentException("ExecuteScript");

      if (config == null || config.Length == 0)
        return base.ExecuteScript(script);

      string txrt = null;
      String cfg = config;

      try
      {
        string cfgOLDConfig = base.GetXml();

        if (cfgOLDConfig != null && cfgOLDConfig.Length > 0)
        {
          XmlDocument doc = new XmlDocument();
          doc.XmlResolver = null;
          doc.LoadXml(cfgOLDConfig);

          XmlNode SPOptions = doc.DocumentElement.SelectSingleNode("OS390OPTIONS");

          if (SPOptions != null)
          {
            XmlDocument configXml = new XmlDocument();
            XmlDeclaration declaration = configXml.CreateXmlDeclaration("1.0", "UTF-16", String.Empty);

            if (declaration != null)
            {
              configXml.AppendChild(declaration);

              XmlNode configRootNode = configXml.CreateNode(XmlNodeType.Element, CacheElem.CONFIG.ToString(), String.Empty);
              configXml.AppendChild(configRootNode);

              XmlNode newOptionsNode = configXml.ImportNode(SPOptions, true);
              if (newOptionsNode != null)
              {
                configXml.DocumentElement.AppendChild(newOptionsNode);

                // The merge is textual. OuterXml reads as the declaration plus
                // <CONFIG><OS390OPTIONS>..</OS390OPTIONS></CONFIG>; skipping the 8 characters of
                // <CONFIG> leaves the options node and the closing tag. That text replaces
                // everything from the last </CONFIG> in config, so <CONFIG><X/></CONFIG> becomes
                // <CONFIG><X/><OS390OPTIONS>..</OS390OPTIONS></CONFIG>.
                int nPos = configXml.OuterXml.IndexOf("<CONFIG>");

                if (nPos >= 0)
                {
                  string newConfigXml = configXml.OuterXml.Substring(nPos + 8, configXml.OuterXml.Length - nPos - 8);
                  // A config without </CONFIG> makes LastIndexOf return -1, so Substring throws
                  // and the method returns null.
                  cfg = config.Substring(0, config.LastIndexOf("</CONFIG>")) + newConfigXml;
                }
              }
            }
          }
        }

        TaskServerDataAccess tsda = new TaskServerDataAccess();
        // RunSync fills txrt; a null task leaves txrt null.
        TaskExecuteScript task = tsda.createTaskExecuteScript(script, cfg, VSServiceProvider.TaskManagerInst, this);
        if (task != null)
          task.RunSync(out txrt);
      }
      catch (Exception)
      {
      }

      return txrt;
    }

    /// <summary>
    /// The cast selects the (String, String) overload, so after its argument checks the null config
    /// sends the script to base.ExecuteScript(script).
    /// </summary>
    public override String ExecuteScript(String script)
    {
      return this.ExecuteScript(script, (string)null);
    }
    #endregion

    #region help function for error message construction
    /// <summary>
    /// Builds one message from a result DataSet. It starts with a header line, then for each row
    /// element of the set's XML adds the element name, " : " and each child's text on its own line.
    /// Returns null when Error is null or its XML does not parse.
    /// </summary>
    private String createScriptError(DataSet Error)
    {
      String sArgs = null;

      if (Error != null)
      {
        XmlDocument doc = new XmlDocument();

        if (XmlHelper.ToXmlDoc(Error.GetXml(), out doc))
        {   
          XmlNodeList xnl = doc.DocumentElement.ChildNodes;

          if (xnl != null)
          {
            sArgs = CNLS.loadString("SeeErrorDetails") + "\r\n"; 

            foreach (XmlNode node1 in xnl)
            {
              // For example, <OUTPUT><RC>8</RC><ERRMSG>bad</ERRMSG></OUTPUT> yields "OUTPUT : 8",
              // then "bad" on the next line.
              string sNodeText = node1.Name + " : ";

              foreach (XmlNode node2 in node1.ChildNodes)
              {
                // An empty ERRMSG clears the text collected so far for that row, but children
                // after it are still appended. A row left empty is dropped.
                if (String.Compare(CacheElem.ERRMSG.ToString(), node2.Name) == 0 && !StringHelper.HasValue(node2.InnerText))
                  sNodeText = "";
                else
                  sNodeText += node2.InnerText + "\r\n";
              }

              if (StringHelper.HasValue(sNodeText))
                sArgs += sNodeText;
            }
          }
        } // if (XmlHelper.ToXmlDoc(
      } // if (Error != null)

      return sArgs;
    }
    #endregion

    #region Script parsing functions and build type flag.
    /// <summary>
    /// Finds the statement kind and reduces sSqlStatement to the procedure name, returning true
    /// only when a name was extracted. CREATE gives BUILD, DROP gives DESTROY, and ALTER gives
    /// ALTER_REBUILD but succeeds only in the form "ALTER ...;CREATE PROCEDURE name". Other
    /// statements leave buildType unchanged. Keywords match case-insensitively but must be followed
    /// by a space, and any exception returns false.
    /// </summary>
    private bool determineBuildType(ref String sSqlStatement, ref SPBuildOptions buildType)
    {
      bool irtCode = false;
      char[] delimiterChars = { ' ' };
      string[] sKeyWords = null;

      try
      {
        if (sSqlStatement == null || sSqlStatement.Length == 0)
          return irtCode;

        sSqlStatement = sSqlStatement.Trim();
        if (sSqlStatement.Length == 0)
          return irtCode;

        sKeyWords = sSqlStatement.Split(delimiterChars, 2);

        if (sKeyWords[0].Length > 0)
        {
          if (String.Compare(sKeyWords[0], "CREATE", true) == 0)
          {
            buildType = SPBuildOptions.BUILD;
            // "CREATE PROCEDURE S.P1 (IN A INT) ..." loses its 6 keyword characters here, and the
            // extraction at the end turns the rest into "S.P1".
            sSqlStatement = sSqlStatement.Substring(6);
          }
          else if (String.Compare(sKeyWords[0], "DROP", true) == 0) // Hit DESTROY Proc
          {
            // "DROP PROCEDURE S.P1" becomes "PROCEDURE S.P1" and then "S.P1". buildType is set
            // before the name is checked, so "DROP TABLE T" sets DESTROY while still returning
            // false.
            sSqlStatement = sSqlStatement.Substring(4);
            sSqlStatement = sSqlStatement.Trim();
            if (sSqlStatement.Length > 0)
              buildType = SPBuildOptions.DESTROY;
          }
          else if (String.Compare(sKeyWords[0], "ALTER", true) == 0)
          {
            buildType = SPBuildOptions.ALTER_REBUILD;

            // The text after the first ';' is taken as the CREATE part, and Remove(0, 6) drops its
            // first six characters as the keyword. For example, "ALTER PROCEDURE P ...;CREATE
            // PROCEDURE P(...)" yields "P" here.
            string[] sKeyWords1 = sSqlStatement.Split(new char[] { ';' });
            if (sKeyWords1.Length > 1 && sKeyWords1[0].Length > 0 && sKeyWords1[1].Length > 0)
            {
              sSqlStatement = sKeyWords1[1].Trim();
              sSqlStatement = sSqlStatement.Remove(0, 6);
              irtCode = extractProcedureName(ref sSqlStatement, delimiterChars);
            }
          }
        }

        // For CREATE and DROP this performs the extraction. After a successful ALTER the statement
        // is already a bare name, so this call returns false and irtCode stays true. An ALTER
        // without the ";CREATE" part fails here because its text still starts with ALTER.
        if (extractProcedureName(ref sSqlStatement, delimiterChars))
          irtCode = true;
      }
      catch
      {
        irtCode = false;
      }

      return irtCode;  
    } // determineBuildType function

    /// <summary>
    /// Accepts text whose first word is PROCEDURE, followed by a space, and cuts it down to the
    /// name: everything up to the first space, newline or '(' after the keyword. The statement is
    /// changed in place even when false is returned.
    /// </summary>
    private bool extractProcedureName(ref String sSqlStatement, char[] delimiterChars)
    {
      if (sSqlStatement.Length == 0)
        return false;

      sSqlStatement = sSqlStatement.Trim();
      if (sSqlStatement.Length == 0)
        return false;

      string[] sKeyWords = sSqlStatement.Split(delimiterChars, 2);
      if (String.Compare(sKeyWords[0], "PROCEDURE", true) != 0) // Not build command
        return false;

      sSqlStatement = sSqlStatement.Substring("PROCEDURE".Length);
      if (sSqlStatement.Length == 0)
        return false;

      sSqlStatement = sSqlStatement.Trim();
      if (sSqlStatement.Length == 0)
        return false;

      /* remove parms & body */
      char[] eliminatableChars = {' ', '\n', '('};
      // With no delimiter, or one at index 0, the remainder is kept whole. A trailing carriage
      // return before a newline is removed by the Trim that follows.
      int i = sSqlStatement.IndexOfAny(eliminatableChars);
      if (i > 0)
      {
        sSqlStatement = sSqlStatement.Substring(0, i);
        if (sSqlStatement.Length == 0)
          return false;

        sSqlStatement = sSqlStatement.Trim();
        if (sSqlStatement.Length == 0)
          return false;
      }

      return true;
    }

    /// <summary>
    /// Reads the utility's return code from the thirteenth parameter and accepts 0, 4, or any value
    /// from 1.15 to 1.21 inclusive. For example, "1.18" passes while "1.3" and "8" do not. The
    /// command must hold exactly 13 parameters, otherwise the general error is thrown.
    /// </summary>
    private bool isValidBuildUtilityResult(VSCommand vsCmd)
    {
      TraceSwitch traceSwitch = VSTrace.GetTraceSwitch(VSComponent.CONNECTION);
      VSTrace.EnterIf(traceSwitch != null && traceSwitch.TraceInfo); 
      bool irt = false;

      try
      {
        if (vsCmd == null)
        {
          VSTrace.WriteLineIf(traceSwitch != null && traceSwitch.TraceError, "vsCmd == null");
          throw new System.ArgumentNullException("vsCmd");
        }

        if (vsCmd.DbCommandInst.Parameters.Count != 13)
        {
          VSTrace.WriteLineIf(traceSwitch != null && traceSwitch.TraceError, String.Format("Parameter count {0} is unexpected for z/OS build utility", vsCmd.DbCommandInst.Parameters.Count));
          throw new System.Exception(CNLS.loadString("GeneralError"));
        }

        // Index 12 is the output parameter added last by executeSQL390. Convert.ToDecimal turns a
        // null value into 0, which is accepted, and throws on DBNull or on text that is not a
        // number.
        Decimal result = Convert.ToDecimal(vsCmd.DbCommandInst.Parameters[12].Value, System.Globalization.CultureInfo.InvariantCulture);

        if (result == 4m || result == 0m)
          irt = true;
        else if (result >= 1.15m)
          irt = result <= 1.21m;
        else
          irt = false;
      }
      finally
      {
        VSTrace.ExitIf(traceSwitch != null && traceSwitch.TraceInfo);	
      }	

      return irt;
    }
    #endregion

    #region handleWLMRefresh
    /// <summary>
    /// Calls SYSPROC.WLM_REFRESH on the given command for the named environment. It appends the
    /// OUTPUT column of the first row of the OUTPUT table to errMessage, prefixed with a space, and
    /// errMessage stays empty when no such row comes back. The command's text and parameters are
    /// replaced and stay replaced; only CommandType is restored.
    /// </summary>
    public override void handleWLMRefresh(VSCommand vsCmd, string wlmEnvName, out string errMessage)
    {
      errMessage = "";
      DataTable dt;
      DataSet ds = null;
      CommandType oldCommandType = vsCmd.DbCommandInst.CommandType;

      vsCmd.DbCommandInst.CommandText = "SYSPROC.WLM_REFRESH";
      vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
      vsCmd.DbCommandInst.Parameters.Clear();

      DB2Parameter p1 = new DB2Parameter();
      p1.DB2Type = DB2Type.VarChar;
      p1.Direction = ParameterDirection.Input;
      p1.Value = wlmEnvName;
      // The four parameters are positional: the environment name, an input of four blanks, a
      // 120-character output message and an integer output.
      p1.Size = 32;
      vsCmd.DbCommandInst.Parameters.Add(p1);

      DB2Parameter p2 = new DB2Parameter();
      p2.DB2Type = DB2Type.VarChar;
      p2.Size = 4;
      p2.Direction = ParameterDirection.Input;
      p2.Value = "    ";
      vsCmd.DbCommandInst.Parameters.Add(p2);

      DB2Parameter p3 = new DB2Parameter();
      p3.DB2Type = DB2Type.VarChar;
      p3.Size = 120;
      p3.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(p3);

      DB2Parameter p4 = new DB2Parameter();
      p4.DB2Type = DB2Type.Integer;
      p4.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(p4);

      // convert from datatable to dataset 
      dt = vsCmd.GetDataTable();
      // A table that already belongs to a DataSet is used through that set, because Tables.Add
      // throws for a table owned by another DataSet.
      if (dt.DataSet != null)
      {
        ds = dt.DataSet;
      }
      else
      {
        ds = new DataSet();
        ds.Tables.Add(dt);
      }

      if (ds != null)
      {
        if (ds.Tables.Count > 0)
        {
          if (ds.Tables["OUTPUT"] != null)
          {
            if (ds.Tables["OUTPUT"].Rows.Count > 0)
            {
              DataRow r = ds.Tables["OUTPUT"].Rows[0];
              if (!r.IsNull("OUTPUT"))
              {
                errMessage = errMessage + " " + (string)r["OUTPUT"];
              }
            }
          }
        }
      }

      vsCmd.DbCommandInst.CommandType = oldCommandType;
    }
    #endregion

    #region execute build utility
    /// <summary>
    /// Parses the statement again into a procedure name and build option. It switches BUILD and
    /// ALTER_REBUILD to their debug variants when isDebugMode(config) is true, then calls the
    /// utility with the full, unmodified statement. Returns false on empty input, an unparsed
    /// statement or a rejected return code; bExecuted mirrors the result.
    /// </summary>
    private bool executeDebugOrBuild(VSCommand vsCmd, string sSqlStatement, string config, out DataSet ds, ref bool bExecuted)
    {
      bool b = false;
      bExecuted = false;
      ds = null;

      if (String.IsNullOrEmpty(sSqlStatement))
        return b;

      if (String.IsNullOrEmpty(config))
        return b;

      // procName is a copy that determineBuildType shrinks to the bare name, while sSqlStatement
      // keeps the source the build needs.
      String procName = sSqlStatement;
      SPBuildOptions bldOption = SPBuildOptions.NONE;

      b = determineBuildType(ref procName, ref bldOption);
      if (!b)
        return b;

      if (isDebugMode(config))
      {
        if (bldOption == SPBuildOptions.BUILD) // need to change build type for debugging
          bldOption = SPBuildOptions.BUILD_DEBUG; 
      }

      if (isDebugMode(config))
      {
        if (bldOption == SPBuildOptions.ALTER_REBUILD) // need to change build type for debugging
          bldOption = SPBuildOptions.ALTER_REBUILD_DEBUG;
      }

      // Passed in statement has been modified so will execute off the full copy of the statement.
      b = executeSProutine(vsCmd, sSqlStatement, procName, config, bldOption, out ds);
      if (b)
        bExecuted = true;

      return b;
    }

    /// <summary>
    /// Loads config as XML, so a malformed string throws out of this method. It then calls the
    /// utility through executeSQL390 and judges the result by the command's output parameter. Empty
    /// sql, procName or config returns false with ds null.
    /// </summary>
    private bool executeSProutine(VSCommand vsCmd, String sql, String procName, String config, SPBuildOptions buildOptions, out DataSet ds)
    {
      ds = null;
      bool hmm = false;

      if (String.IsNullOrEmpty(sql))
        return hmm;

      if (String.IsNullOrEmpty(procName))
        return hmm;

      if (String.IsNullOrEmpty(config))
        return hmm;

      XmlDocument doc = null;
      doc = new XmlDocument();
      doc.XmlResolver = null;
      doc.LoadXml(config);
      ds = executeSQL390(vsCmd, sql, procName, doc, buildOptions);
      hmm = isValidBuildUtilityResult(vsCmd);
      return hmm;
    }

    /// <summary>
    /// Builds and runs "CALL &lt;utility&gt;" with thirteen markers on vsCmd, replacing its
    /// parameters, and returns the result as a DataSet. Returns null without calling for NONE, for
    /// a missing procName unless the option is QUERYLEVEL, and for a build option without doc. The
    /// utility name comes from the configuration's BUILD_UTILITY, then from the user settings, then
    /// from DEFAULT_BUILD_UTILITY.
    /// </summary>
    public DataSet executeSQL390(VSCommand vsCmd, String sql, String procName, XmlDocument doc, SPBuildOptions buildOptions)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceInfo); 

      DataSet rt = null;

      if (buildOptions == SPBuildOptions.NONE)
        return rt;

      if (buildOptions != SPBuildOptions.QUERYLEVEL && String.IsNullOrEmpty(procName))
        return rt;

      bool bIsBuild = buildOptions == SPBuildOptions.BUILD || buildOptions == SPBuildOptions.REBUILD
        || buildOptions == SPBuildOptions.BUILD_DEBUG || buildOptions == SPBuildOptions.ALTER_REBUILD
        || buildOptions == SPBuildOptions.ALTER_REBUILD_DEBUG;

      // a build needs the session options
      if (bIsBuild && doc == null)
        return rt;

      DataConnZ conn = base.DataConn as DataConnZ;

      // Do the generic stuff
      string configOptionsNode = string.Concat(CacheElem.CONFIG.ToString(), "/", Options390.OS390OPTIONS.ToString(), "/");
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, configOptionsNode);

      if (doc != null)
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, doc.OuterXml);

      String txrt = null;

      if (doc != null)
        txrt = XmlHelper.GetValueAsString(doc, string.Concat(configOptionsNode, Options390.BUILD_UTILITY.ToString()));

      String executeCMD = "CALL ";

      if (!String.IsNullOrEmpty(txrt))
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, txrt);
      else if (!UserSettings.TryGetBuildUtility(ref txrt) || String.IsNullOrEmpty(txrt))
        txrt = DEFAULT_BUILD_UTILITY;

      executeCMD += txrt;
      executeCMD += " (?,?,?,?,?,?,?,?,?,?,?,?,?)";  // Order is important
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, executeCMD);

      DbParameterCollection pc = vsCmd.DbCommandInst.Parameters;
      pc.Clear();

      // function
      DB2Parameter p1 = new DB2Parameter();
      p1.DB2Type = DB2Type.VarChar;
      p1.Size = 20;
      p1.Direction = ParameterDirection.Input;
      // The enum member's name, such as BUILD_DEBUG or DESTROY, is the function argument the
      // utility receives, so renaming an SPBuildOptions member changes what is sent.
      p1.Value = buildOptions.ToString();

      pc.Add(p1);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p1.Value);

      // procedure name
      DB2Parameter p2 = new DB2Parameter();
      p2.DB2Type = DB2Type.VarChar;
      p2.Size = 27;
      p2.Direction = ParameterDirection.Input;

      // A name with a dot after its first character is sent as is. An unqualified name is prefixed
      // with the connection's BuildOwner, or else its UserName, so "P1" with BuildOwner "ADM"
      // becomes "ADM.P1". With neither set, the value is left unassigned.
      if (String.IsNullOrEmpty(procName))
        p2.Value = "";
      else if (procName.IndexOf(".") > 0)
        p2.Value = procName;
      else if (!String.IsNullOrEmpty(conn.Options.BuildOwner))
        p2.Value = string.Concat(conn.Options.BuildOwner, ".", procName);
      else if (!String.IsNullOrEmpty(conn.UserName))
        p2.Value = string.Concat(conn.UserName, ".", procName);

      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p2.Value);
      pc.Add(p2);

      String alterStatement = null;

      // The utility takes the ALTER and the CREATE separately. The form "alter procedure;CREATE
      // ..." (lowercase prefix, matched exactly) just loses its 16-character prefix. Otherwise the
      // text is split on the case-sensitive ";CREATE": "ALTER PROCEDURE P X;CREATE PROCEDURE
      // P(...)" gives alterStatement "ALTER PROCEDURE P X" and sql "CREATE  PROCEDURE P(...)", and
      // pieces past the second are not used. Without a split, sql goes whole and the alter
      // statement is empty.
      if (buildOptions == SPBuildOptions.ALTER_REBUILD || buildOptions == SPBuildOptions.ALTER_REBUILD_DEBUG)
      {
        String s;
        s = ";CREATE";
        if (sql.StartsWith("alter procedure" + s)) 
        {
          sql = sql.Substring(16);
        }
        else
        {
          string[] sTestDrop;
          sTestDrop = sql.Split(new string[]{";CREATE"}, StringSplitOptions.RemoveEmptyEntries);    
          if (sTestDrop != null)
            if (sTestDrop.Length > 1)
              if (sTestDrop[0].Length != 0 && sTestDrop[1].Length != 0)
              { 
                alterStatement = sTestDrop[0];
                sql = "CREATE " + sTestDrop[1];
              }
        }
      }

      // procedure source
      DB2Parameter p3 = new DB2Parameter();
      p3.DB2Type = DB2Type.VarChar;
      p3.Size = 32672;
      p3.Direction = ParameterDirection.Input;

      // Only build options send the source; DESTROY and QUERYLEVEL send an empty string.
      if (bIsBuild)
        p3.Value = sql;
      else
        p3.Value = "";

      pc.Add(p3);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p3.Value);

      // bind options
      DB2Parameter p4 = new DB2Parameter();
      p4.DB2Type = DB2Type.VarChar;
      p4.Size = 1024;
      p4.Direction = ParameterDirection.Input;

      // txrt is reused for each option lookup. An option that reads as null or empty is sent as an
      // empty string.
      if (doc != null)
        txrt = XmlHelper.GetValueAsString(doc, string.Concat(configOptionsNode, Options390.BIND_OPTIONS.ToString()));

      if (String.IsNullOrEmpty(txrt))
        p4.Value = "";
      else
        p4.Value = txrt;

      pc.Add(p4);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p4.Value);

      // compiler options
      DB2Parameter p5 = new DB2Parameter();
      p5.DB2Type = DB2Type.VarChar;
      p5.Size = 225;
      p5.Direction = ParameterDirection.Input;

      if (doc != null)
        txrt = XmlHelper.GetValueAsString(doc, string.Concat(configOptionsNode, Options390.COMPILE_OPTIONS.ToString()));

      if (String.IsNullOrEmpty(txrt))
        p5.Value = "";
      else
        p5.Value = txrt;

      pc.Add(p5);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p5.Value);

      // precompiler options
      DB2Parameter p6 = new DB2Parameter();
      p6.DB2Type = DB2Type.VarChar;
      p6.Size = 225;
      p6.Direction = ParameterDirection.Input;

      if (doc != null)
        txrt = XmlHelper.GetValueAsString(doc, string.Concat(configOptionsNode, Options390.PRECOMPILE_OPTIONS.ToString()));

      if (String.IsNullOrEmpty(txrt))
        p6.Value = "";
      else
        p6.Value = txrt;

      pc.Add(p6);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p6.Value);

      // prelink options
      DB2Parameter p7 = new DB2Parameter();
      p7.DB2Type = DB2Type.VarChar;
      p7.Size = 225;
      p7.Direction = ParameterDirection.Input;

      if (doc != null)
        txrt = XmlHelper.GetValueAsString(doc, string.Concat(configOptionsNode, Options390.PRELINK_OPTIONS.ToString()));

      if (String.IsNullOrEmpty(txrt))
        p7.Value = "";        
      else
        p7.Value = txrt;

      pc.Add(p7);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p7.Value);

      // link options
      DB2Parameter p8 = new DB2Parameter();
      p8.DB2Type = DB2Type.VarChar;
      p8.Size = 225;
      p8.Direction = ParameterDirection.Input;

      if (doc != null)
        txrt = XmlHelper.GetValueAsString(doc, string.Concat(configOptionsNode, Options390.LINK_OPTIONS.ToString()));

      if (String.IsNullOrEmpty(txrt))
        p8.Value = "";
      else
        p8.Value = txrt;

      pc.Add(p8);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p8.Value);

      // alter statement
      DB2Parameter p9 = new DB2Parameter();
      p9.DB2Type = DB2Type.VarChar;
      p9.Size = 32672;
      p9.Direction = ParameterDirection.Input;

      if (alterStatement == null)
        alterStatement = "";

      p9.Value = alterStatement;
      pc.Add(p9);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p9.Value);

      // source data set name
      DB2Parameter p10 = new DB2Parameter();
      p10.DB2Type = DB2Type.VarChar;
      p10.Size = 80;
      p10.Direction = ParameterDirection.Input;
      // The source data set name is always sent empty.
      p10.Value = "";

      pc.Add(p10);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p10.Value);

      // build owner
      DB2Parameter p11 = new DB2Parameter();
      p11.DB2Type = DB2Type.VarChar;
      p11.Size = 8;
      p11.Direction = ParameterDirection.Input;

      // Owner precedence: the connection's BuildOwner, then the BUILD_OWNER text from the
      // configuration, then the user name, then empty. The configuration value is used only when
      // doc holds a BUILD_OWNER node with content.
      if (!String.IsNullOrEmpty(conn.Options.BuildOwner))
        p11.Value = conn.Options.BuildOwner;
      else if (doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER") != null && doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild != null)
        p11.Value = doc.SelectSingleNode("CONFIG/OS390OPTIONS/BUILD_OWNER").FirstChild.Value;
      else if (!String.IsNullOrEmpty(conn.UserName))
        p11.Value = conn.UserName;
      else
        p11.Value = "";

      pc.Add(p11);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p11.Value);             

      // build utility
      DB2Parameter p12 = new DB2Parameter();
      p12.DB2Type = DB2Type.VarChar;
      p12.Size = 18;
      p12.Direction = ParameterDirection.Input;

      // Unlike the CALL target, this value falls back straight to DEFAULT_BUILD_UTILITY when the
      // configuration has none; user settings are not consulted here.
      if (doc != null)
        txrt = XmlHelper.GetValueAsString(doc, string.Concat(configOptionsNode, Options390.BUILD_UTILITY.ToString()));

      if (String.IsNullOrEmpty(txrt))
        p12.Value = DEFAULT_BUILD_UTILITY;
      else
        p12.Value = txrt;

      pc.Add(p12);
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, (string)p12.Value);

      // OUT Parameters
      DB2Parameter p13 = new DB2Parameter();
      p13.DB2Type = DB2Type.VarChar;
      p13.Size = 225;
      // This is the only output parameter, at index 12, and after the call it holds the code
      // checked by isValidBuildUtilityResult.
      p13.Direction = ParameterDirection.Output;

      pc.Add(p13);

      vsCmd.DbCommandInst.CommandText = executeCMD;

      DataTable dt = vsCmd.GetDataTable();

      // This uses the same DataSet wrapping as handleWLMRefresh.
      if (dt.DataSet != null)
      {
        rt = dt.DataSet;
      }
      else
      {
        rt = new DataSet();
        rt.Tables.Add(dt);
      }

      if (rt != null)
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceError, rt.GetXml());

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION_UTILS).TraceInfo);

      return rt;
    }
    #endregion

    #region initialization
    /// <summary>
    /// Runs the base initialization first, then assigns the procedure and table folder providers
    /// for this server level and a DataConnZ. executeSQL390 later reads that DataConnZ through
    /// base.DataConn for BuildOwner and UserName.
    /// </summary>
    public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);

      base.InitializeConnection(vsProvider, dbConnection);
      procFolderProvider = new ProcedureZv9(this);
      tablesFolderProvider = new TableZv9(this);
      base.DataConn = new DataConnZ(this, "DB2", "09.01.0005");

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);
    }

    /// <summary>
    /// Writes the debug daemon's address and the session ID into the DB2 client information fields
    /// of the connection. Host and port come from user settings, or else from the DebuggingSettings
    /// defaults. With host "dbg", port 8000 and session 7, the fields read "DB2DEBUGD-dbg:8000" and
    /// "SESSION-7". Both command outputs are always returned null, and a connection that is not a
    /// DB2Connection makes the cast throw.
    /// </summary>
    public override void InitializeDebug(int sessionID, out VSCommand setSessionCommand, out VSCommand cleanupSessionCommand, out string daemonHost, out ushort daemonPort)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);

      daemonHost = null;
      daemonPort = 0;
      setSessionCommand = null;
      cleanupSessionCommand = null;

      if (!UserSettings.TryGetDebugDaemonHost(ref daemonHost))
        daemonHost = DebuggingSettings.DefaultDaemonHost;

      if (!UserSettings.TryGetDebugDaemonPort(ref daemonPort))
        daemonPort = DebuggingSettings.DefaultDaemonPort;

      string applicationInformation = string.Format("DB2DEBUGD-{0}:{1}", daemonHost, daemonPort);
      string workstation = string.Format("SESSION-{0}", sessionID);

      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo, string.Format("applicationInformation={0}", applicationInformation));
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo, string.Format("workstation={0}", workstation));

      ((DB2Connection)base.DbConnectionInst).ClientApplicationInformation = applicationInformation;
      ((DB2Connection)base.DbConnectionInst).ClientWorkStation = workstation;

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);
    }

    /// <summary>
    /// Starts from the base feature list, then marks the features this server level has or lacks.
    /// For example, native SQL procedures are supported and external SQL procedures are not.
    /// </summary>
    public override void SignUpFeatureList()
    {
      base.SignUpFeatureList();

      base.ListOfFeatures.SetFeature(ProviderFeature.NativeSQLProcedures, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.XMLColumns, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.DecFloatColumns, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.BinaryColumns, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.ExternalSQLProcedures, SupportEnum.NotSupported);
      base.ListOfFeatures.SetFeature(ProviderFeature.ExternalSQLProcedureDebug, SupportEnum.NotSupported);
      base.ListOfFeatures.SetFeature(ProviderFeature.TruncateTable, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.WLMEnvironmentRequired, SupportEnum.NotSupported);
      base.ListOfFeatures.SetFeature(ProviderFeature.MergeStatement, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.InsteadOfTriggers, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.IndexOnExpression, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.Roles, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.TrustedContexts, SupportEnum.Supported);
      base.ListOfFeatures.SetFeature(ProviderFeature.CloneTables, SupportEnum.Supported);
    }

    /// <summary>
    /// Adds type equivalence lists, each keyed by a type and naming the types accepted as
    /// equivalent to it. It also registers DECFLOAT, XML and VARBINARY as supported data types. A
    /// list is added only when its key is absent, so one already set by the base initialization is
    /// kept.
    /// </summary>
    protected override void InitializeFeatureList()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);

      base.InitializeFeatureList();

      List<string> smallIntTypes = new List<string>();
      smallIntTypes.Add(VSDataType.SQL_TYPE_SMALLINIT);
      smallIntTypes.Add(VSDataType.SQL_TYPE_INTEGER);
      smallIntTypes.Add(VSDataType.SQL_TYPE_DECIMAL);
      smallIntTypes.Add(VSDataType.SQL_TYPE_FLOAT);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_SMALLINIT))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_SMALLINIT, smallIntTypes);

      // The lists are not symmetric: SMALLINIT lists INTEGER, but INTEGER does not list SMALLINIT,
      // and FLOAT lists only itself.
      List<string> integerTypes = new List<string>();
      integerTypes.Add(VSDataType.SQL_TYPE_INTEGER);
      integerTypes.Add(VSDataType.SQL_TYPE_DECIMAL);
      integerTypes.Add(VSDataType.SQL_TYPE_FLOAT);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_INTEGER))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_INTEGER, integerTypes);

      List<string> decimalTypes = new List<string>();
      decimalTypes.Add(VSDataType.SQL_TYPE_SMALLINIT);
      decimalTypes.Add(VSDataType.SQL_TYPE_INTEGER);
      decimalTypes.Add(VSDataType.SQL_TYPE_DECIMAL);
      decimalTypes.Add(VSDataType.SQL_TYPE_FLOAT);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_DECIMAL))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_DECIMAL, decimalTypes);

      List<string> floatTypes = new List<string>();
      floatTypes.Add(VSDataType.SQL_TYPE_FLOAT);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_FLOAT))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_FLOAT, floatTypes);

      List<string> varcharTypes = new List<string>();
      varcharTypes.Add(VSDataType.SQL_TYPE_VARCHAR);
      varcharTypes.Add(VSDataType.SQL_TYPE_CHAR);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARCHAR))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARCHAR, varcharTypes);

      List<string> charTypes = new List<string>();
      charTypes.Add(VSDataType.SQL_TYPE_VARCHAR);
      charTypes.Add(VSDataType.SQL_TYPE_CHAR);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_CHAR))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_CHAR, charTypes);

      List<string> graphicTypes = new List<string>();
      graphicTypes.Add(VSDataType.SQL_TYPE_GRAPHIC);
      graphicTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_GRAPHIC))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_GRAPHIC, graphicTypes);

      List<string> vargraphicTypes = new List<string>();
      vargraphicTypes.Add(VSDataType.SQL_TYPE_GRAPHIC);
      vargraphicTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC);
      if (!base.ListOfEquivalentTypes.ContainsKey(VSDataType.SQL_TYPE_VARGRAPHIC))
        base.ListOfEquivalentTypes.Add(VSDataType.SQL_TYPE_VARGRAPHIC, vargraphicTypes);

      // If one of these Add calls throws, the remaining ones are skipped and the exception is
      // discarded.
      try
      {
        base.ListOfDataTypeFeatures.Add("DECFLOAT", SupportEnum.Supported);
        base.ListOfDataTypeFeatures.Add("XML", SupportEnum.Supported);
        base.ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_VARBINARY, SupportEnum.Supported);
      }
      catch
      {
      }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.CONNECTION).TraceInfo);
    }
    #endregion
  }
}
