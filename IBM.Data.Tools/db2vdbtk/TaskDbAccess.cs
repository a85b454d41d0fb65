/*
 * Runs a DB2 SQL script one statement at a time over a connection chosen for the target platform.
 * Script options are embedded as XML in comment lines. initializeConn must be called first: it
 * creates the DbConn that executeScript, the transaction helpers and the z/OS helpers all call.
 * executeScript splits the script on a separator and strips comment lines. Any ScriptOptions
 * element goes to ProcessScriptLine, which sets flags for error handling, grid display and
 * platform filtering; these flags hold for the rest of the script. On OS390, procedure statements
 * recognised by getActionType go to executeSQL390 when a config document is supplied, and all
 * other statements go to executeSQL.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;

using System.Data;
using System.Data.Common;
using IBM.Data.DB2;

using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vdbtk {
    /// <summary>
    /// Task that owns one DbConn plus the platform name, version and connection name copied from
    /// the ModelConn given to initializeConn. Every method that touches the database goes through
    /// dbConnection, so initializeConn (or the DbConnection setter) must run before them.
    /// </summary>
    public class TaskDbAccess : db2vtask.Task
    {
        /// <summary>
        /// Returns connName, which stays null until initializeConn copies it from the model.
        /// </summary>
        public string ConnName { get { return this.connName; } }
        /// <summary>
        /// Static trace objects, so every TaskDbAccess instance writes through the same two
        /// tracers.
        /// </summary>
        private static CTrace traceMethodX = new CTrace();
        private static CTrace traceMethodInitConn = new CTrace();
        /// <summary>
        /// Null until initializeConn or the DbConnection setter assigns it; the transaction
        /// helpers, executeScript and the z/OS helpers dereference it without a null check.
        /// </summary>
        private DbConn dbConnection;
        /// <summary>
        /// platformName and platformVersion are copied from the model, but executeScript filters
        /// statements on dbConnection.PlatformName, while handle390SPOperations reads
        /// platformVersion from here.
        /// </summary>
        private DbPlatformName platformName;
        private DbPlatformVersion platformVersion;

        /// <summary>
        /// Public field backing ConnName, so outside code can also write it directly.
        /// </summary>
        public string connName;

        /// <summary>
        /// Passes every argument to the base Task. No connection exists until initializeConn runs.
        /// </summary>
        public TaskDbAccess(TaskServer taskServer, TaskRequestorBase taskRequestorBase, TaskManager taskManager, int taskType) 
            : base(taskServer, taskRequestorBase, taskManager, taskType)
        {

        }

        /// <summary>
        /// Chooses the DbConn subclass from the model's platform: UW, SOLARIS, LINUX and AIX get
        /// DbConnUW, OS390 gets DbConn390, and AS400 gets DbConnAS400. Any other value falls to the
        /// default, so an LUW model also gets DbConnUW. Calling it again replaces the previous
        /// connection object.
        /// </summary>
        internal void initializeConn(ModelConn modelConn)
        {
            traceMethodInitConn.enter("initializeConn", (IBM.Data.Tools.db2vutlx.CTrace.traceComponents)5, 1, "TaskDbAccess.cs", 100);
            traceMethodInitConn.text(105, ((object)modelConn.PlatformName).ToString());
            switch (modelConn.PlatformName) {
                case DbPlatformName.UW:
                case DbPlatformName.SOLARIS:
                case DbPlatformName.LINUX:
                case DbPlatformName.AIX:
                    dbConnection = new DbConnUW(modelConn);
                    break;
                case DbPlatformName.OS390:
                    dbConnection = new DbConn390(modelConn);
                    break;
                case DbPlatformName.AS400:
                    dbConnection = new DbConnAS400(modelConn);
                    break;
                default:
                    dbConnection = new DbConnUW(modelConn);
                    break;
            }

            // Copied after the connection is built, so the PlatformName and PlatformVersion
            // properties report the model's values and not the connection's.
            platformName = modelConn.PlatformName;
            platformVersion = modelConn.PlatformVersion;
            connName = modelConn.ConnName;

            traceMethodInitConn.exit(110, 0);
        }

        /// <summary>
        /// The setter swaps only the connection; platformName, platformVersion and connName keep
        /// the values from the last initializeConn call.
        /// </summary>
        internal DbConn DbConnection 
        {
            get { return dbConnection; }
            set { dbConnection = value; }
        }

        public DbPlatformName PlatformName
        {
            get { return platformName; }
        }

        public DbPlatformVersion PlatformVersion
        {
            get { return platformVersion; }
        }

        /// <summary>
        /// Starts a transaction on the current connection using its default isolation level.
        /// </summary>
        protected void beginTransaction() {
            dbConnection.beginTransaction();
        }

        protected void beginTransaction(IsolationLevel level) {
            dbConnection.beginTransaction(level);
        }

        /// <summary>
        /// Commit and Rollback are forwarded to the connection; any other DbCommitRollback value is
        /// accepted and does nothing.
        /// </summary>
        protected void commitRollback(DbCommitRollback type)
        {
             switch (type){
                case DbCommitRollback.Commit:
                    dbConnection.commit();
                    break;
                case DbCommitRollback.Rollback:
                    dbConnection.rollback();
                    break;
                default:
                    break;
            }
        }

        //this funtion handles statement seperator, error handling and display grid attributes
        private void ProcessScriptLine(string scriptOption, bool bTestStatementSep, ref string statementSeperator, ref bool bIgnoreErrors, ref bool bDisplayGrid, ref bool bPlatform390, ref bool bPlatformLUW)
        {
            // Prepends an XML declaration to the option text and loads it, so scriptOption must be
            // exactly one well-formed element. Options are read as attributes of that root
            // element. Each ref flag changes only when its attribute reads on or off
            // (case-insensitive), so absent or other values keep the caller's setting.
            try {
                XmlDocument sxml = new XmlDocument();
                // The declaration fixes the encoding the parser assumes; the option text itself is
                // appended unchanged.
                String straXMLDoc = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?>";
                straXMLDoc += scriptOption;
                sxml.LoadXml(straXMLDoc);

                if (sxml != null) {
                    XmlAttribute sattr = null;
                    // Only the leading option line of a script may set the separator; later option
                    // comments pass false and a throwaway string.
                    if (bTestStatementSep) {
                        //statementSeparator attribute looks for "End Statement"
                        sattr = sxml.DocumentElement.Attributes[SqlStatement.statementSeparator.ToString()];
                        if (sattr != null) {
                            statementSeperator = sattr.Value;
                        }
                    }
                    
                    //error attribute looks for "ignore error" and "stop error"
                    sattr = sxml.DocumentElement.Attributes[SqlStatement.errors.ToString()];
                    if (sattr != null) {
                        string sErrorValue = sattr.Value;
                        // errors="off" sets bIgnoreErrors to true and errors="on" sets it to
                        // false. For example, errors="OFF" matches because the comparison ignores
                        // case.
                        if (String.Compare(SqlStatement.off.ToString(), sErrorValue, true) == 0) {
                            bIgnoreErrors = true;
                        }
                        if (String.Compare(SqlStatement.on.ToString(), sErrorValue, true) == 0) {
                            bIgnoreErrors = false;
                        }
                    }
                    
                    //displayGrid attribute looks for "displayGrid on" and "displayGrid off"
                    sattr = sxml.DocumentElement.Attributes[SqlStatement.displayGrid.ToString()];
                    if (sattr != null) {
                        string sDisplayValue = sattr.Value;
                        // displayGrid="off" routes later result sets into the returned list
                        // instead of AddResultSet.
                        if (String.Compare(SqlStatement.off.ToString(), sDisplayValue, true) == 0) {
                            bDisplayGrid = false;
                        }
                        if (String.Compare(SqlStatement.on.ToString(), sDisplayValue, true) == 0) {
                            bDisplayGrid = true;
                        }
                    }

                    //390 script option
                    sattr = sxml.DocumentElement.Attributes[SqlStatement.platform390.ToString()];
                    if (sattr != null) {
                        string sPlatformValue = sattr.Value;
                        // platform390 and platformLUW decide which connection platforms still
                        // execute statements; see the platform check in executeScript.
                        if (String.Compare(SqlStatement.off.ToString(), sPlatformValue, true) == 0) {
                            bPlatform390 = false;
                        }
                        if (String.Compare(SqlStatement.on.ToString(), sPlatformValue, true) == 0) {
                            bPlatform390 = true;
                        }
                    }

                    //LUW script option
                    sattr = sxml.DocumentElement.Attributes[SqlStatement.platformLUW.ToString()];
                    if (sattr != null) {
                        string sPlatformValue = sattr.Value;
                        if (String.Compare(SqlStatement.off.ToString(), sPlatformValue, true) == 0) {
                            bPlatformLUW = false;
                        }
                        if (String.Compare(SqlStatement.on.ToString(), sPlatformValue, true) == 0) {
                            bPlatformLUW = true;
                        }
                    }

                    //install CLR routine option
                    sattr = sxml.DocumentElement.Attributes[SqlStatement.installAssembly.ToString()];

                    // The assembly install runs only when the named file exists locally; a missing
                    // file is skipped with no message.
                    if (sattr != null) {
                        string sourceAssemblyPath = sattr.Value;
                        if ( System.IO.File.Exists(sourceAssemblyPath))
                        {
                            // Without a target directory attribute the procedure receives an empty
                            // string.
                            string targetAssemblyPath = "";

                            XmlAttribute targetAssemblyPathAttribute = null;
                            targetAssemblyPathAttribute = sxml.DocumentElement.Attributes[SqlStatement.targetDirectory.ToString()];

                            if (targetAssemblyPathAttribute != null)
                                targetAssemblyPath = targetAssemblyPathAttribute.Value;

                            ArrayList parms = new ArrayList();


                            // Both paths are passed as VarChar parameters with a size of 1024.
                            DB2Parameter sourceParam = new DB2Parameter("SourceAssembly", DB2Type.VarChar, 1024);
                            sourceParam.Direction = ParameterDirection.Input;
                            sourceParam.Value = sourceAssemblyPath;
                            parms.Add(sourceParam);

                            DB2Parameter targetParam = new DB2Parameter("TargetDirectory", DB2Type.VarChar, 1024);
                            targetParam.Direction = ParameterDirection.Input;
                            targetParam.Value = targetAssemblyPath;
                            parms.Add(targetParam);

                            try
                            {
                                // On success completionCode becomes 1 and NotifyCompleted(1)
                                // fires. Failures are caught here, so they set code 2 and never
                                // reach executeScript's ignore-errors logic.
                                dbConnection.executeSP("InstallCLRAssembly", parms);
                                completionCode = 1;
                                NotifyCompleted(1);
                            }
                            catch (DB2Exception e)
                            {
                                // Each DB2 error becomes one message in the form index:
                                // GeneralError text: message: native error: source: SQLSTATE.
                                for (int i = 0; i < e.Errors.Count; i++)
                                {
                                    this.AddMessage(i.ToString() + ": " + CNLS.loadString("GeneralError") + ": " +
                                        e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " +
                                        e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                                }
                                completionCode = 2;
                                NotifyCompleted(2);
                                
                            }
                            catch (Exception e)
                            {
                                string[] parms_str = { e.Message };
                                this.AddMessage(CNLS.loadString("GeneralErrorWindow", parms_str));
                                completionCode = 2;
                                NotifyCompleted(2);
                            }
                        }
                    }
// Region start       
                    sattr = sxml.DocumentElement.Attributes[SqlStatement.regionStart.ToString()];
                    if (sattr != null) {
                        XmlAttribute typeAttribute = null;
                        typeAttribute = sxml.DocumentElement.Attributes[SqlStatement.type.ToString()];
                        if (typeAttribute != null) {
                            string routineType = typeAttribute.Value;
                            // Lowercasing makes a type of "CLR" or "Clr" match the same as "clr".
                            routineType = routineType.ToLowerInvariant();
                            if (routineType.CompareTo("clr") == 0) {
                                XmlAttribute attr = null;

                                attr = sxml.DocumentElement.Attributes[SqlStatement.guid.ToString()];

                                if (attr != null) {
                                    string guid = attr.Value;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception){
                // Any parse or lookup failure ends option processing silently. Flags already
                // written through the ref parameters keep their new values.
                return;
            }
        }

        /// <summary>
        /// Returns the result DataSets collected while displayGrid is off; with the grid on,
        /// results go to AddResultSet and the list can stay empty. The script's statements run in
        /// order, and the first unignored error ends the call with an exception.
        /// </summary>
        public ArrayList executeScript(string scriptContent, string config) {
            traceMethodX.enter("executeScript", (IBM.Data.Tools.db2vutlx.CTrace.traceComponents)5, 1, "TaskDbAccess.cs", 10);
            // config is traced only when it holds text, and the same test later decides whether
            // the z/OS procedure path is used.
            if((config != null) && (config.Length != 0))
                traceMethodX.xml(12, config);

            ArrayList res = new ArrayList();
            // Defaults: errors stop the script, results are displayed, and statements run on every
            // platform until an option changes this.
            bool bIgnoreErrors = false;
            bool bDisplayGrid = true;

            bool bplatform390 = true;
            bool bplatformLUW = true;


            // The z/OS level query runs at most once per executeScript call; it is cleared after
            // the first successful check.
            bool bCheckPlatform = true;
            // Stays null unless the leading option line supplies a statementSeparator attribute.
            string statementSeperator = null;

            //trim the script
            scriptContent = scriptContent.Trim();

            //clean up any linefeeds 
            while(scriptContent.StartsWith("\n")){
                scriptContent = scriptContent.Substring(2);
                scriptContent = scriptContent.Trim();
            }

            //deal with any script option that appear in the beggining
            if (scriptContent.StartsWith("--")) {
                String optionString = scriptContent.Substring(2);
                optionString = optionString.Trim();
               String regionStartString = "<" + SqlStatement.ScriptOptions.ToString() + " " + SqlStatement.statementSeparator.ToString();
                if (optionString.StartsWith(regionStartString)) {
                    int regionStartStringIndex = optionString.IndexOf("/>");
                    // Without a closing "/>" after the first character, the leading line is
                    // treated as an ordinary comment.
                    if (regionStartStringIndex > 0) {
                        optionString = optionString.Substring(0, regionStartStringIndex + 2);
                        ProcessScriptLine(optionString, true, ref statementSeperator, ref bIgnoreErrors, ref bDisplayGrid, ref bplatform390, ref bplatformLUW);
                    }
                }
            }

            // Any separator value, even an empty one, drops everything before the first newline.
            // The newline itself stays and is trimmed per statement. A script with no newline
            // becomes empty.
            if (statementSeperator != null) {
                //if the statement seperator is provided remove the current option line
                int currentOptionIndex = scriptContent.IndexOf("\n");
                if (currentOptionIndex > 0) {
                    scriptContent = scriptContent.Substring(currentOptionIndex);
                }
                else {
                    scriptContent = "";
                }    
            }

            //if no statement seporator option exists use the user defined option
            if ((statementSeperator == null) || (statementSeperator.Length == 0)){
                UserSettingsUtil.getStatementSeparator(out statementSeperator);
                //if there is no user defined option either use the default option
                if ((statementSeperator == null) || (statementSeperator.Length == 0)) {
                    statementSeperator = "@";
                }
            }

            traceMethodX.text(15, "statementSeperator:" + statementSeperator);

            AddMessage(CNLS.loadString("ExecutingScript"));

            int rowCount = 0;
            
            string usedScriptContent = scriptContent;

                // Only the first character of the separator is used. With "@@", "a@@b" splits into
                // "a", "" and "b", and the empty piece is skipped further down.
                foreach (String anres in usedScriptContent.Split(statementSeperator[0])) {
                    string statement = anres;
                    // Each statement has its own try, so an error can be reported and, when errors
                    // are ignored, the next statement still runs.
                    try {
                        statement = statement.Trim();
                        while(statement.StartsWith("\n")){
                            statement = statement.Substring(2);
                            statement = statement.Trim();
                        }

                        // Traced before comment lines are removed, so the trace shows the raw
                        // piece.
                        traceMethodX.sql(20, statement);

                        //deal with any script option commands
                        while (statement.StartsWith("--")) {
                            statement = statement.Substring(2);
                            int indexClrParm = statement.IndexOf("\n");
                            // A comment line holding nothing but blanks before its newline is
                            // empty. The loop trims it and looks at the next line.
                            if ((indexClrParm >= 0) && (statement.Substring(0, indexClrParm).Trim().Length == 0)) {
                                statement = statement.Trim();
                                continue;
                            }

                            if ((statement != null) && (statement.Length != 0))
                            {
                                statement = statement.Trim();
                                // Only lines that start with the ScriptOptions element are parsed;
                                // any other comment text is dropped.
                                if (statement.StartsWith("<" + SqlStatement.ScriptOptions.ToString()))
                                {
                                    int regionStartStringIndex = statement.IndexOf("/>");
                                    if (regionStartStringIndex > 0)
                                    {
                                        string optionStr = statement.Substring(0, regionStartStringIndex + 2);
                                        if ((optionStr != null) && (optionStr.Length != 0))
                                        {
                                            string statementSepForOptionParse = "";
                                            // Passing false keeps a mid-script option from
                                            // changing the separator already used to split the
                                            // script.
                                            ProcessScriptLine(optionStr, false, ref statementSepForOptionParse, ref bIgnoreErrors, ref bDisplayGrid, ref bplatform390, ref bplatformLUW);
                                        }

                                    }
                                }
                            }


                            // Removes the rest of the comment line. For example, "-- note\nINSERT
                            // ..." leaves "INSERT ...". A comment with no newline after it
                            // consumes the whole piece, so nothing runs.
                            int currentOptionIndex = statement.IndexOf("\n");
                            if (currentOptionIndex > 0)
                            {
                                statement = statement.Substring(currentOptionIndex);
                            }
                            else{
                                statement = null;
                                break;
                            }
                            statement = statement.Trim();
                            while(statement.StartsWith("\n")){
                                statement = statement.Substring(2);
                                statement = statement.Trim();
                            }

                        }
                        // Empty pieces, such as those between adjacent separators or pieces made
                        // only of comments, are skipped without a message.
                        if ((statement != null) && (statement.Length != 0)) {
                            traceMethodX.sql(30, statement);
                            AddMessage(CNLS.loadString("ExecutingSQL") + statement);

                            traceMethodX.sql(31, "Conn Platform:" + dbConnection.PlatformName.ToString());
                            traceMethodX.sql(32, "Platform Script option:platform390:" + bplatform390.ToString());
                            traceMethodX.sql(33, "Platform Script option:platformLUW:" + bplatformLUW.ToString());

                            // A statement runs only when the platform flag for the connection's
                            // platform is on. AS400 and every non-OS390 platform listed here are
                            // governed by platformLUW. A platform not named here never runs any
                            // statement.
                            if ((bplatform390 == true && dbConnection.PlatformName == DbPlatformName.OS390) ||
                                (bplatformLUW == true && dbConnection.PlatformName == DbPlatformName.UW ||
                                 bplatformLUW == true && dbConnection.PlatformName == DbPlatformName.LUW ||
                                 bplatformLUW == true && dbConnection.PlatformName == DbPlatformName.AIX ||
                                 bplatformLUW == true && dbConnection.PlatformName == DbPlatformName.SOLARIS ||
                                 bplatformLUW == true && dbConnection.PlatformName == DbPlatformName.LINUX ||
                                 bplatformLUW == true && dbConnection.PlatformName == DbPlatformName.AS400)) {
                                // returnSet is reused for the level query, the z/OS call, the
                                // compile-mode calls and the statement itself.
                                DataSet returnSet = null;
                                bool bSpHandled = false;

                                //zOS call to server impl
                                if (dbConnection.PlatformName == DbPlatformName.OS390) {
                                    bool bSpHandlingRes = false;
                                 
                                    string scriptContentCopy = String.Copy(statement);
                                    SPBuildOptions buildOptions = SPBuildOptions.NONE;
                                    // getActionType succeeds for statements like "CREATE PROCEDURE
                                    // X(...)", "DROP PROCEDURE X" or a bare "PROCEDURE X". Other
                                    // statements skip straight to executeSQL.
                                    if (getActionType(ref scriptContentCopy, ref buildOptions)) {
                                        //only for 390 phase
                                        if (bCheckPlatform && (config != null) && (config.Length != 0)) {
                                            XmlDocument doc = null;
                                            doc = new XmlDocument();
                                            // The level check runs only when config holds text.
                                            // executeScript(string) passes null, so the statement
                                            // goes to executeSQL below.
                                            doc.LoadXml(config);
                                            // Passes no statement or name, only the config and
                                            // QUERYLEVEL. A failing status throws, using the
                                            // returned XML as the message when there is one.
                                            returnSet = dbConnection.executeSQL390(null, null, doc, SPBuildOptions.QUERYLEVEL);
                                            bSpHandlingRes = getExecStatus(returnSet);
                                            if (!bSpHandlingRes) {
                                                if (returnSet != null) {
                                                    throw new Exception(returnSet.GetXml());
                                                }
                                                else {
                                                    throw new Exception(CNLS.loadString("GeneralError"));
                                                }
                                            }
                                            else {
                                                //only the first run is at phase 0
                                                bCheckPlatform = false;
                                                traceMethodX.text(32, bCheckPlatform.ToString());
                                            }
                                        }

                                        returnSet = null;

                                        // On success bSpHandled becomes true and the statement is
                                        // not sent to executeSQL; its DataSet is neither displayed
                                        // nor added to res.
                                        bSpHandlingRes = handle390SPOperations(statement, config, out returnSet, ref bSpHandled);

                                        // When the server call reports failure without throwing,
                                        // bSpHandled stays false, so the statement also runs
                                        // through executeSQL below.
                                        if (!bSpHandlingRes) {
                                            if (returnSet != null) {
                                                if (bDisplayGrid) {
                                                    // With the grid on, a non-empty formatted failure
                                                    // text is thrown and handled by the per-statement
                                                    // catch like any other error.
                                                    String formattedErrMsg = displayMeaningfulRes(returnSet);
                                                    if (StringUtil.bIsStringValid(formattedErrMsg)) {
                                                        throw new Exception(formattedErrMsg);
                                                    }
                                                }
                                                else {                                            
                                                    res.Add(returnSet);
                                                }

                                                traceMethodX.xml(35, returnSet.GetXml());
                                            }                                        
                                        }
                                    }
                     
                                }                                

                                // Reached by every non-OS390 statement, by OS390 statements
                                // getActionType rejects, and by OS390 statements the server call
                                // did not handle.
                                if (!bSpHandled) {

                                    // do CallableStatement here
                                    bool bCompileModeFailed = false;
                                    bool bEnableCompileMode = false;

                                    // Debug compile mode is switched on only for CREATE PROCEDURE
                                    // while debug mode is enabled in config, and only on LUW and
                                    // UW connections.
                                    bEnableCompileMode = isCreateSpForDebug(statement, config);

                                    if (bEnableCompileMode) {
                                        // The compile-mode procedure is called with one integer
                                        // input of 1 before the statement and 0 afterwards.
                                        if (dbConnection.PlatformName == DbPlatformName.LUW ||
                                            dbConnection.PlatformName == DbPlatformName.UW)
                                        {
                                            try {
                                                ArrayList parms = new ArrayList();
                                                DB2Parameter p = new DB2Parameter();
                                                p.Direction = ParameterDirection.Input;
                                                p.Value = 1;
                                                p.DB2Type = DB2Type.Integer;
                                                parms.Add(p);
                                                returnSet = dbConnection.executeSP("sysproc.psmd_set_compilemode", parms);
                                            }
                                            catch (DB2Exception e) {
                                                for (int i = 0; i < e.Errors.Count; i++) {
                                                    this.AddMessage(i.ToString() + ": " + CNLS.loadString("GeneralError") + ": " +
                                                        e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " +
                                                        e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                                                }
                                                // A failure to set compile mode is reported but does
                                                // not stop the statement; it only prevents the reset
                                                // in finally.
                                                bCompileModeFailed = true;
                                            }
                                            catch (Exception e) {
                                                string[] parms_str = { e.Message };
                                                this.AddMessage(CNLS.loadString("GeneralErrorWindow", parms_str));
                                                bCompileModeFailed = true;
                                            }
                                        }
                                    }

                                    //determine if output results are expected
                                    bool bSelect = false;
                                    string currentStatementUpper = statement.ToUpperInvariant();
                                    // "SELECT INTO" returns no rows, so it does not trigger the
                                    // no-data message. SELECT may be followed by a space, a tab or
                                    // a newline.
                                    if (currentStatementUpper.StartsWith("SELECT") && currentStatementUpper.Length > 6 && char.IsWhiteSpace(currentStatementUpper[6]) && !currentStatementUpper.StartsWith("SELECT INTO ")) {
                                        bSelect = true;
                                    }
                                    
                                    try {
                                    // executeSQL runs the whole trimmed statement text, comments
                                    // already removed.
                                    returnSet = dbConnection.executeSQL(statement);

                                    if (bSelect == true) {
                                        XmlDocument sqlinDoc = new XmlDocument();
                                        // The no-data message appears when the DataSet is null,
                                        // its XML does not parse, or its root element has no
                                        // children.
                                        if (returnSet == null || !XmlUtil.bIsValidXml(returnSet.GetXml(), out sqlinDoc) || sqlinDoc.DocumentElement.ChildNodes.Count == 0) {
                                            this.AddMessage(CNLS.loadString("NoDataRetrieved"));
                                        }
                                   }
                                    if (returnSet != null) {

                                        // With the grid on, the DataSet goes to AddResultSet;
                                        // otherwise it is returned to the caller in res.
                                        if (bDisplayGrid) {
                                            AddResultSet(returnSet);
                                        }
                                        else {
                                            res.Add(returnSet);
                                        }

                                        traceMethodX.xml(40, returnSet.GetXml());

                                    }

                                    } finally {
                                    // Compile mode is reset to 0 only if setting it to 1
                                    // succeeded. The reset also runs if executeSQL throws.
                                    if (bEnableCompileMode && !bCompileModeFailed) {
                                        if (dbConnection.PlatformName == DbPlatformName.LUW ||
                                            dbConnection.PlatformName == DbPlatformName.UW) {
                                            try {
                                                ArrayList parms = new ArrayList();
                                                DB2Parameter p = new DB2Parameter();
                                                p.Direction = ParameterDirection.Input;
                                                p.Value = 0;
                                                p.DB2Type = DB2Type.Integer;
                                                parms.Add(p);
                                                returnSet = dbConnection.executeSP("sysproc.psmd_set_compilemode", parms);
                                            }
                                            catch (DB2Exception e) {
                                                for (int i = 0; i < e.Errors.Count; i++) {
                                                    this.AddMessage(i.ToString() + ": " + CNLS.loadString("GeneralError") + ": " +
                                                        e.Errors[i].Message + ": " + e.Errors[i].NativeError + ": " +
                                                        e.Errors[i].Source + ": " + e.Errors[i].SQLState);
                                                }
                                                bCompileModeFailed = true;
                                            }
                                            catch (Exception e) {
                                                string[] parms_str = { e.Message };
                                                this.AddMessage(CNLS.loadString("GeneralErrorWindow", parms_str));
                                                bCompileModeFailed = true;
                                            }
                                        }

                                    }
                                    }
                                }
                            }
                        }

                        // Counts every piece that got this far, including empty ones.
                        rowCount ++;

                    }
                    catch (DB2Exception e){
                        // Each DB2 error is reported in the same index: GeneralError: message:
                        // native: source: SQLSTATE form used elsewhere here.
                        for (int i=0; i < e.Errors.Count; i++){                            
            				this.AddMessage( i.ToString()+": "+CNLS.loadString("GeneralError")+": "+
                                    e.Errors[i].Message+": "+e.Errors[i].NativeError+": "+
				                    e.Errors[i].Source+": "+e.Errors[i].SQLState);
                        }
                        if (!bIgnoreErrors){
                            // Rethrowing leaves the foreach, so every later statement is skipped
                            // and the exit trace is not written.
                            throw e;
                        }
                    }
                    catch (Exception e){
                        // Covers non-DB2 failures too, such as XML load errors, z/OS status
                        // failures and the formatted errors thrown above.
                        string[] parms = { e.Message };
			            this.AddMessage(CNLS.loadString("GeneralErrorWindow", parms));
                        if (!bIgnoreErrors){
                            throw e;
                        }

                    }
                }

            // Written only when the loop finishes without rethrowing.
            traceMethodX.exit(50, 0);
            return res;
        }

        /// <summary>
        /// Turns a failed z/OS DataSet into text. It starts with a SeeErrorDetails header, then
        /// adds one block per child of the XML root: the element name, " : ", and each
        /// sub-element's text on its own line. It returns null when ds is null or its XML does not
        /// parse.
        /// </summary>
        private string displayMeaningfulRes(DataSet ds) {
            string res = null;
            if (ds != null){
                XmlDocument document = new XmlDocument();
                if (XmlUtil.bIsValidXml(ds.GetXml(), out document)) {
                    XmlNodeList nlist = document.DocumentElement.ChildNodes;
                    if (nlist != null) {

                        res = CNLS.loadString("SeeErrorDetails") + "\r\n";

                        foreach (XmlNode n in nlist) {
                            if (n != null) {
                                string str = n.Name + " : ";
                                foreach (XmlNode nn in n) {
                                    if (nn != null) {
                                        //bypass xml output with no data
                                        if (String.Compare(CacheElem.RETURN_CODE.ToString(), nn.Name) == 0 &&
                                            !StringUtil.bIsStringValid(nn.InnerText)) {
                                            str = "";
                                            break;
                                        }
                                        //if routine executed normal just bypassing details
                                        if ((String.Compare(CacheElem.SQLCODE.ToString(), nn.Name) == 0) &&
                                            (StringUtil.bIsStringValid(nn.InnerText)) &&
                                            (Convert.ToInt32(nn.InnerText)==0)) {
                                            str = "";
                                            break;
                                        }
                                        str += nn.InnerText + "\r\n";
                                    }
                                }

                                if (StringUtil.bIsStringValid(str)) {
                                    res += str;
                                }
                            }
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Returns false with bHandled false, and makes no database call, when the statement or
        /// config is empty or getActionType rejects the statement. Otherwise the result and
        /// bHandled follow perform390Handling.
        /// </summary>
        private bool handle390SPOperations(string statementToExecute, string config, out DataSet ds, ref bool bHandled) {
            bool bRet = false;
            //false indicates this routine didn't do any processing
            bHandled = false;
            ds = null;

            if ((statementToExecute == null) || (statementToExecute.Length == 0)) {
                return bRet;
            }
            if ((config == null) || (config.Length == 0)) {
                return bRet;
            }

            string statementCopy = statementToExecute;
            SPBuildOptions buildOptions = SPBuildOptions.NONE;
            // After this call statementCopy holds only the procedure name, which
            // perform390Handling receives as procName.
            bRet = getActionType(ref statementCopy, ref buildOptions);
            if (bRet == false){
                return bRet;
            }

            // override build to build debug
            if (isDebugMode(config)) {
                if (buildOptions == SPBuildOptions.BUILD) {
                    if (platformVersion == DbPlatformVersion.DB_VERSION_8){
                        buildOptions = SPBuildOptions.BUILD_DEBUG;
                    }
                }
            }

            bRet = perform390Handling(statementToExecute, statementCopy, config, buildOptions, out ds);
            
            if (bRet == true){
                bHandled = true;
            }

            return bRet;
        }

        /// <summary>
        /// Loads config as XML and passes the full statement, the procedure name and the build
        /// option to executeSQL390. The outcome is judged by getExecStatus. A config that is not
        /// well-formed XML throws from LoadXml.
        /// </summary>
        private bool perform390Handling(string statementToExecute, string procName, string config, SPBuildOptions buildOption, out DataSet ds) {
            bool bRet = false;
            ds = null;
            if ((statementToExecute == null) || (statementToExecute.Length == 0)) {
                return bRet;
            }
            if ((procName == null) || (procName.Length == 0)) {
                return bRet;
            }
            if ((config == null) || (config.Length == 0)) {
                return bRet;
            }

            XmlDocument clrConfigDoc = null;
            clrConfigDoc = new XmlDocument();
            clrConfigDoc.LoadXml(config);
            ds = dbConnection.executeSQL390(statementToExecute, procName, clrConfigDoc, buildOption);
            bRet = getExecStatus(ds);

            return bRet;
        }

        /// <summary>
        /// Reads the OUTPUT column from the first row of the OUTPUT table. A missing table or empty
        /// rows throw, rather than returning false. A DBNull value returns false.
        /// </summary>
        private bool getExecStatus(DataSet ds) {
            // Exact matches of "1.15", "0" or "4" return true without parsing. Any other value is
            // parsed with the invariant culture and accepted when it lies between 1.15 and 1.2
            // inclusive. For example, "1.18" returns true, "1.3" returns false, and text that is
            // not a number throws a FormatException.
            bool bStatus = false;
            if ((ds != null)
                && (ds.Tables.Count != 0)
                && (ds.Tables[RoutineConstant.OUTPUT.ToString()] != null)
                && (ds.Tables[RoutineConstant.OUTPUT.ToString()].Rows.Count != 0)

                ) {
                DataRow row = ds.Tables[RoutineConstant.OUTPUT.ToString()].Rows[0];

                if ((row[RoutineConstant.OUTPUT.ToString()] != null) && !row.IsNull(RoutineConstant.OUTPUT.ToString())) {
                    // The cast assumes the OUTPUT column holds a string; any other column type
                    // throws InvalidCastException.
                    string values = (string)row[RoutineConstant.OUTPUT.ToString()];
                    if ((values != null) && (values.Length != 0)) {
                        if (String.Compare(values, "1.15", false) == 0) {
                            bStatus = true;
                        }
                        else if (String.Compare(values, "0", false) == 0) {
                            bStatus = true;
                        }
                        else if (String.Compare(values, "4", false) == 0) {
                            bStatus = true;
                        }
                        else {
                            //handles different number of append Fix numbers e.g., V1R1SP1VUP1, V1R1SP1VUP2, ...
                            decimal num = Convert.ToDecimal(values, System.Globalization.CultureInfo.InvariantCulture);
                            decimal numLow = new decimal(1.15);
                            decimal numHigh = new decimal(1.2);

                            if ((num.CompareTo(numLow) >= 0) && (num.CompareTo(numHigh) <= 0)) {
                                bStatus = true;
                            }
                        }
                    }
                }
            }
            else {
                throw (new Exception(CNLS.loadString("GeneralError")));
            }

            return bStatus;
        }

        /// <summary>
        /// Strips a leading CREATE or DROP, then requires the next space-separated token to be
        /// PROCEDURE. On success it leaves only the procedure name in parseStmt. For example,
        /// "create procedure S.P1(IN A INT) ..." yields "S.P1" with BUILD. buildOptions is never
        /// reset here, so a bare "PROCEDURE X" keeps the caller's NONE.
        /// </summary>
        private bool getActionType(ref string parseStmt, ref SPBuildOptions buildOptions) {
            bool bFilteredOutput = false;

            // Tokens are split on spaces only, so "CREATE" followed by a tab or newline does not
            // match.
            char[] CreateSpaceSep = { ' ' };
            string[] CreateArray = null;

            // The name ends at the first space, newline or "(" after PROCEDURE.
            char[] createProcSep = { ' ', '\n', '(' };

            try {
                if ((parseStmt != null) && (parseStmt.Length != 0)) {
                    parseStmt = parseStmt.Trim();
                    if ((parseStmt != null) && (parseStmt.Length != 0)) {
                        CreateArray = parseStmt.Split(CreateSpaceSep, 2);
                        if ((CreateArray != null) && (CreateArray.Length != 0) &&
                            (CreateArray[0] != null) && (CreateArray[0].Length != 0)
                            ) {
                            if (String.Compare(CreateArray[0], SqlStatement.CREATE.ToString(), true) == 0) {
                                buildOptions = SPBuildOptions.BUILD;
                                parseStmt = parseStmt.Substring(6);
                            }
                            else if (String.Compare(CreateArray[0], SqlStatement.DROP.ToString(), true) == 0) {
                                parseStmt = parseStmt.Substring(4);
                                parseStmt = parseStmt.Trim();
                                if ((parseStmt != null) && (parseStmt.Length != 0)) {
                                    buildOptions = SPBuildOptions.DESTROY;
                                }
                            }

                            if ((parseStmt != null) && (parseStmt.Length != 0)) {
                                parseStmt = parseStmt.Trim();

                                if ((parseStmt != null) && (parseStmt.Length != 0)) {
                                    CreateArray = parseStmt.Split(CreateSpaceSep, 2);
                                    if ((CreateArray != null) && (CreateArray.Length != 0) &&
                                        (CreateArray[0] != null) && (CreateArray[0].Length != 0) &&
                                        (String.Compare(CreateArray[0], SqlStatement.PROCEDURE.ToString(), true) == 0)) {
                                        parseStmt = parseStmt.Substring(SqlStatement.PROCEDURE.ToString().Length);

                                        if ((parseStmt != null) && (parseStmt.Length != 0)) {
                                            parseStmt = parseStmt.Trim();

                                            if ((parseStmt != null) && (parseStmt.Length != 0)) {
                                                int index = parseStmt.IndexOfAny(createProcSep);
                                                // An index of 0 or -1 keeps the whole remainder as
                                                // the name. For example, "DROP PROCEDURE P1" leaves
                                                // "P1" because no separator follows it.
                                                if (index > 0) {
                                                    parseStmt = parseStmt.Substring(0, index);
                                                    if ((parseStmt != null) && (parseStmt.Length != 0)) {
                                                        parseStmt = parseStmt.Trim();
                                                        if ((parseStmt != null) && (parseStmt.Length != 0)) {
                                                            bFilteredOutput = true;
                                                        }
                                                    }
                                                }
                                                else {
                                                    bFilteredOutput = true;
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
            catch {
                bFilteredOutput = false;
            }

            return bFilteredOutput;
        }

        /// <summary>
        /// Looks up the CLROPTIONS/ENABLE_DEBUGMODE path from the document node, so the root
        /// element must be CLROPTIONS. Convert.ToBoolean accepts "true" or "false" in any case. A
        /// value such as "1" throws inside the try and yields false, as does a missing node or
        /// invalid XML.
        /// </summary>
        private bool isDebugMode(string config) {
            bool bDebug = false;
            
            try {
                XmlDocument configDoc = new XmlDocument();

                if (XmlUtil.bIsValidXml(config, out configDoc)) {
                    string debugModeNodeStr = CacheElem.CLROPTIONS + "/" + CacheElem.ENABLE_DEBUGMODE;
                    XmlNode debugModeNode = null;
                    debugModeNode = configDoc.SelectSingleNode(debugModeNodeStr);

                    if (debugModeNode == null)
                        return bDebug;

                    if (StringUtil.bIsStringValid(debugModeNode.InnerText)) {
                        bDebug = Convert.ToBoolean(debugModeNode.InnerText);
                    }
                }

            }
            catch {
                bDebug = false;
            }

            return bDebug;
        }

        /// <summary>
        /// True only when isDebugMode(config) is true and the statement's first two space-separated
        /// tokens are CREATE and PROCEDURE, ignoring case. For example, "CREATE OR REPLACE
        /// PROCEDURE ..." fails, because the second token is OR.
        /// </summary>
        private bool isCreateSpForDebug(string parseStmt, string config) {
            bool bFilteredOutput = false;

            char[] CreateSpaceSep = { ' ' };
            string[] CreateArray = null;

            //a create statement should pass the following criterias
            // *debug_mode == 1
            // *create procedure
            // stored procedures only

            bool bPass = false;
         
            try {
                bPass = isDebugMode(config);                

                //set routine options filters
                if (bPass == true) {
                    //reset to default
                    bPass = false;

                    if ((parseStmt != null) && (parseStmt.Length != 0)) {
                        parseStmt = parseStmt.Trim();
                        if ((parseStmt != null) && (parseStmt.Length != 0)) {
                            CreateArray = parseStmt.Split(CreateSpaceSep, 2);
                            if ((CreateArray != null) && (CreateArray.Length != 0) &&
                                (CreateArray[0] != null) && (CreateArray[0].Length != 0) &&
                                (String.Compare(CreateArray[0], SqlStatement.CREATE.ToString(), true) == 0)
                                ) {
                                // Drops the first six characters, the length of "CREATE", before
                                // checking for PROCEDURE.
                                parseStmt = parseStmt.Substring(6);
                                bPass = true;
                            }
                        }
                    }
                }

                // check for PROC
                if ((bPass == true) && (parseStmt != null) && (parseStmt.Length != 0)) {
                    parseStmt = parseStmt.Trim();

                    if ((parseStmt != null) && (parseStmt.Length != 0)) {
                        CreateArray = parseStmt.Split(CreateSpaceSep, 2);
                        if ((CreateArray != null) && (CreateArray.Length != 0) &&
                            (CreateArray[0] != null) && (CreateArray[0].Length != 0) &&
                            (String.Compare(CreateArray[0], SqlStatement.PROCEDURE.ToString(), true) == 0)) {
                            bFilteredOutput = true;
                        }
                    }
                }

            }
            catch {
                bFilteredOutput = false;
            }

            return bFilteredOutput;
        }

        /// <summary>
        /// The config passed here is null, so z/OS CREATE/DROP PROCEDURE statements run through
        /// executeSQL and debug compile mode is never enabled.
        /// </summary>
        public void executeScript(string script) {
            executeScript(script, null);
        }        

    }
}
