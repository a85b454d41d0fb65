/*
 * Wraps a DB2 session in a debug task that can run multi-statement SQL scripts and manage
 * transactions. Initialize must run first: it picks a session type from the connection's platform
 * and records the platform, version and connection name. ExecuteScript then splits a script on a
 * separator character and reads ScriptOptions tags from comment lines through ParseScriptOptions.
 * Each statement is filtered by target platform and either built as a stored procedure on DB390 or
 * run directly. On LUW it is wrapped in compile-mode calls when it creates a procedure. Result
 * sets go back to the caller and, when displayGrid is on, to the grid.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Db2Vdbax;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DebugTasks;

namespace IBM.Data.Tools.Tasks
{
    public class DbAccessTask : DebugSession
    {
        /// <summary>
        /// Static, so every DbAccessTask instance writes to the same two trace logs: one for script
        /// runs and one for connection setup.
        /// </summary>
        private static TraceLog scriptTrace = new TraceLog();
        private static TraceLog connectionTrace = new TraceLog();

        /// <summary>
        /// Stays null until Initialize runs, so GetState, SetIsolationLevel, EndTransaction and
        /// ExecuteScript all depend on Initialize having been called first; the Session setter can
        /// replace it afterwards.
        /// </summary>
        private Db2Session session;
        private DbPlatformName platform;
        private DbPlatformVersion version;
        public string ConnectionName;

        public DbAccessTask(SessionFactory factory, NullListener listener, EventBroker broker, int id) : base(factory, listener, broker, id)
        {
        }

        /// <summary>
        /// Returns the same value as the public ConnectionName field, which Initialize fills from
        /// the connection.
        /// </summary>
        public string Close3
        {
            get { return this.ConnectionName; }
        }

        /// <summary>
        /// Picks the session implementation from the connection's platform: DBAS400 gets
        /// CatalogSqlBuilder, DB390 gets Db2SqlQueryBuilder, and every other platform gets
        /// DbCatalogQueryProvider. Calling it again replaces the session and the cached platform
        /// and version without closing or ending anything on the old session.
        /// </summary>
        internal void Initialize(ConnectionInfo connection)
        {
            connectionTrace.a("initializeConn", TraceLog.TraceLevel.Entry, 1, "TaskDbAccess.cs", 100);
            connectionTrace.c(105, connection.Platform.ToString());
            switch (connection.Platform)
            {
                case DbPlatformName.DBAS400:
                    this.session = new CatalogSqlBuilder(connection);
                    break;

                case DbPlatformName.DB390:
                    this.session = new Db2SqlQueryBuilder(connection);
                    break;

                default:
                    this.session = new DbCatalogQueryProvider(connection);
                    break;
            }
            // Platform and Version are cached from the connection here, while ExecuteScript
            // filters on session.Platform; the two can differ if the Session setter later swaps in
            // another session.
            this.platform = connection.Platform;
            this.version = connection.Version;
            this.ConnectionName = connection.b();
            connectionTrace.a(110, 0);
        }

        internal Db2Session Session
        {
            get { return this.session; }
            set { this.session = value; }
        }

        public DbPlatformName Platform
        {
            get { return this.platform; }
        }

        public DbPlatformVersion Version
        {
            get { return this.version; }
        }

        /// <summary>
        /// Starts a transaction on the current session at its default isolation level.
        /// </summary>
        protected void GetState()
        {
            this.session.BeginTransaction();
        }

        /// <summary>
        /// Starts a transaction at the given isolation level; the level is not stored on this
        /// object.
        /// </summary>
        protected void SetIsolationLevel(IsolationLevel level)
        {
            this.session.BeginTransaction(level);
        }

        /// <summary>
        /// Commits or rolls back the session's transaction; any other DbCommitRollback value
        /// returns without touching the session.
        /// </summary>
        protected void EndTransaction(DbCommitRollback action)
        {
            switch (action)
            {
                case DbCommitRollback.Commit:
                    this.session.Commit2();
                    return;

                case DbCommitRollback.Rollback:
                    this.session.Rollback2();
                    return;

                default:
                    return;
            }
        }

        /// <summary>
        /// Reads one ScriptOptions XML tag and updates only the ref flags whose attributes are
        /// present with a recognised value. For example, errors="off" sets continueOnError to true,
        /// while a value such as errors="maybe" leaves it unchanged. The outer catch swallows every
        /// exception, so malformed XML leaves the flags as they were set up to the point of
        /// failure.
        /// </summary>
        private void ParseScriptOptions(string options, bool readSeparator, ref string statementSeparator, ref bool continueOnError, ref bool displayGrid, ref bool platform390, ref bool platformLUW)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities named in the
                // option text.
                doc.XmlResolver = null;
                // The prepended declaration lets option text in ISO-8859-1 parse as a complete
                // document whose root element is the options tag itself.
                string xml = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" ?>";
                xml += options;
                doc.LoadXml(xml);
                if (doc != null)
                {
                    XmlAttribute str = null;
                    // ExecuteScript asks for the separator only from the script's header line;
                    // options found in later comment lines pass false, so the separator cannot
                    // change once splitting has been done.
                    if (readSeparator)
                    {
                        str = doc.DocumentElement.Attributes[SqlStatement.statementSeparator.ToString()];
                        if (str != null)
                        {
                            statementSeparator = str.Value;
                        }
                    }
                    // The on/off comparisons are case-insensitive, so "OFF", "Off" and "off" all
                    // match.
                    str = doc.DocumentElement.Attributes[SqlStatement.errors.ToString()];
                    if (str != null)
                    {
                        // The errors attribute is inverted relative to continueOnError:
                        // errors="off" means keep going after a failed statement, and errors="on"
                        // means stop and rethrow.
                        if (string.Compare(SqlStatement.off.ToString(), str.Value, true) == 0)
                        {
                            continueOnError = true;
                        }
                        if (string.Compare(SqlStatement.on.ToString(), str.Value, true) == 0)
                        {
                            continueOnError = false;
                        }
                    }
                    str = doc.DocumentElement.Attributes[SqlStatement.displayGrid.ToString()];
                    if (str != null)
                    {
                        if (string.Compare(SqlStatement.off.ToString(), str.Value, true) == 0)
                        {
                            displayGrid = false;
                        }
                        if (string.Compare(SqlStatement.on.ToString(), str.Value, true) == 0)
                        {
                            displayGrid = true;
                        }
                    }
                    // platform390 and platformLUW only record the choice here; ExecuteScript
                    // applies them when it decides whether each statement runs on the current
                    // session's platform.
                    str = doc.DocumentElement.Attributes[SqlStatement.platform390.ToString()];
                    if (str != null)
                    {
                        if (string.Compare(SqlStatement.off.ToString(), str.Value, true) == 0)
                        {
                            platform390 = false;
                        }
                        if (string.Compare(SqlStatement.on.ToString(), str.Value, true) == 0)
                        {
                            platform390 = true;
                        }
                    }
                    str = doc.DocumentElement.Attributes[SqlStatement.platformLUW.ToString()];
                    if (str != null)
                    {
                        if (string.Compare(SqlStatement.off.ToString(), str.Value, true) == 0)
                        {
                            platformLUW = false;
                        }
                        if (string.Compare(SqlStatement.on.ToString(), str.Value, true) == 0)
                        {
                            platformLUW = true;
                        }
                    }

                    // Installing an assembly is a side effect of parsing options, so the stored
                    // routine runs each time an options tag with installAssembly is parsed,
                    // whether in the header or in a later comment line.
                    str = doc.DocumentElement.Attributes[SqlStatement.installAssembly.ToString()];
                    if (str != null)
                    {
                        string strSourceAssembly = str.Value;
                        // The source path is checked with File.Exists on the machine running this
                        // code; when the file is not found, the install is skipped silently and no
                        // state is reported.
                        if (File.Exists(strSourceAssembly))
                        {
                            // An absent targetDirectory attribute is passed to the routine as an
                            // empty string, not as null.
                            string targetDirectory = "";
                            str = doc.DocumentElement.Attributes[SqlStatement.targetDirectory.ToString()];
                            if (str != null)
                            {
                                targetDirectory = str.Value;
                            }
                            // Both parameters are input VarChar parameters of size 1024 (0x400),
                            // passed in order as SourceAssembly then TargetDirectory.
                            ArrayList sqlParams = new ArrayList();
                            DB2Parameter param = new DB2Parameter("SourceAssembly", DB2Type.VarChar, 0x400);
                            param.Direction = System.Data.ParameterDirection.Input;
                            param.Value = strSourceAssembly;
                            sqlParams.Add(param);

                            DB2Parameter param1 = new DB2Parameter("TargetDirectory", DB2Type.VarChar, 0x400);
                            param1.Direction = System.Data.ParameterDirection.Input;
                            param1.Value = targetDirectory;
                            sqlParams.Add(param1);
                            try
                            {
                                // Success sets state to 1 and reports code 1; both failure
                                // branches below set state to 2 and report code 2.
                                this.session.ExecuteStoredRoutine("InstallCLRAssembly", sqlParams);
                                this.state = 1;
                                base.ReportCode(1);
                            }
                            catch (DB2Exception rcExc)
                            {
                                // Each DB2 error is written as one line in the form "index:
                                // GeneralError text: message: native error: source: SQLSTATE". The
                                // same format is used wherever this class logs a DB2Exception.
                                for (int ic = 0; ic < rcExc.Errors.Count; ic++)
                                {
                                    this.AddCommandText(ic + ": "
                                        + CNLS.loadString("GeneralError") + ": "
                                        + rcExc.Errors[ic].Message + ": "
                                        + rcExc.Errors[ic].NativeError + ": "
                                        + rcExc.Errors[ic].Source + ": "
                                        + rcExc.Errors[ic].SQLState);
                                }

                                this.state = 2;
                                base.ReportCode(2);
                            }
                            catch (Exception excep)
                            {
                                this.AddCommandText(CNLS.loadString("GeneralErrorWindow", new string[] { excep.Message }));
                                this.state = 2;
                                base.ReportCode(2);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns every non-null DataSet produced, in statement order, including failed
        /// procedure-build results on DB390. The local defaults, in effect until options change
        /// them, are: stop on error, show grid, allow both platform groups. A statement failure is
        /// rethrown unless errors="off" was set before it.
        /// </summary>
        public ArrayList ExecuteScript(string script, string schemaXml)
        {
            scriptTrace.a("executeScript", TraceLog.TraceLevel.Entry, 1, "TaskDbAccess.cs", 10);
            if ((schemaXml != null) && (schemaXml.Length != 0))
            {
                scriptTrace.a(12, schemaXml);
            }
            ArrayList resultSetList = new ArrayList();
            bool continueOnError = false;
            bool displayGrid = true;
            bool platform390 = true;
            bool platformLUW = true;
            // Keeps the one-time QUERYLEVEL build on DB390 to the first procedure statement of
            // this call; later procedure statements in the same script skip it.
            bool queryLevelPending = true;
            string statementSeparator = null;
            script = script.Trim();
            while (script.StartsWith("\n"))
            {
                script = script.Substring(2);
                script = script.Trim();
            }
            // Only a script whose first line is a comment can carry header options. The header
            // must begin with the ScriptOptions tag followed directly by statementSeparator, for
            // example: -- <ScriptOptions statementSeparator="@" errors="off"/>.
            if (script.StartsWith("--"))
            {
                string header = script.Substring(2);
                header = header.Trim();
                string optionsTag = "<" + SqlStatement.ScriptOptions.ToString() + " " + SqlStatement.statementSeparator.ToString();
                if (header.StartsWith(optionsTag))
                {
                    int pos = header.IndexOf("/>");
                    if (pos > 0)
                    {
                        // Cuts the header at the first "/>" so that anything after the tag on that
                        // comment line is not fed to the XML parser.
                        header = header.Substring(0, pos + 2);
                        this.ParseScriptOptions(header, true, ref statementSeparator, ref continueOnError, ref displayGrid, ref platform390, ref platformLUW);
                    }
                }
            }
            // When the header supplied a separator, the whole first line is dropped so the header
            // is not parsed again as a comment. A script with no newline after the header becomes
            // empty and runs nothing.
            if (statementSeparator != null)
            {
                int lineEnd = script.IndexOf("\n");
                if (lineEnd <= 0)
                {
                    script = "";
                }
                else
                {
                    script = script.Substring(lineEnd);
                }
            }
            // A header without the attribute, or with an empty value, falls back first to
            // ArgumentHelper.r and then to "@".
            if ((statementSeparator == null) || (statementSeparator.Length == 0))
            {
                ArgumentHelper.r(ref statementSeparator);
                if ((statementSeparator == null) || (statementSeparator.Length == 0))
                {
                    statementSeparator = "@";
                }
            }
            scriptTrace.c(15, "statementSeperator:" + statementSeparator);
            this.AddCommandText(CNLS.loadString("ExecutingScript"));
            // Only the first character of the separator is used for splitting. For example, a
            // separator of "@@" splits on each "@", which leaves empty pieces between the two
            // characters; the empty-statement check below skips them.
            string[] statements = script.Split(new char[] { statementSeparator[0] });

            foreach (string statement in statements)
            {
                string str = statement;
                try
                {
                    DataSet result = null;
                    str = str.Trim();
                    while (str.StartsWith("\n"))
                    {
                        str = str.Substring(2);
                        str = str.Trim();
                    }
                    scriptTrace.b(20, str);
                    // Strips leading comment lines one at a time so that ScriptOptions tags inside
                    // them apply from this statement onward, and only the SQL after the comments
                    // is run. A chunk that is nothing but comments with no following newline
                    // becomes null and is skipped.
                    while (str.StartsWith("--"))
                    {
                        str = str.Substring(2);
                        int idx = str.IndexOf("\n");
                        if ((idx >= 0) && (str.Substring(0, idx).Trim().Length == 0))
                        {
                            str = str.Trim();
                            continue;
                        }
                        if (str.Length != 0)
                        {
                            str = str.Trim();
                            // A comment-line options tag need not start with statementSeparator,
                            // so a header tag without that attribute is still honoured here when
                            // the first chunk is processed.
                            if (str.StartsWith("<" + SqlStatement.ScriptOptions.ToString()))
                            {
                                int pos = str.IndexOf("/>");
                                if (pos > 0)
                                {
                                    string optStr = str.Substring(0, pos + 2);
                                    string ignoredSeparator = "";
                                    this.ParseScriptOptions(optStr, false, ref ignoredSeparator, ref continueOnError, ref displayGrid, ref platform390, ref platformLUW);
                                }
                            }
                        }
                        // Skips to the newline that ends the current comment line; Substring keeps
                        // the newline and Trim then removes it.
                        idx = str.IndexOf("\n");
                        if (idx <= 0)
                        {
                            str = null;
                            break;
                        }
                        str = str.Substring(idx);
                        str = str.Trim();
                        while (str.StartsWith("\n"))
                        {
                            str = str.Substring(2);
                            str = str.Trim();
                        }
                    }
                    if ((str == null) || (str.Length == 0))
                    {
                        continue;
                    }

                    scriptTrace.b(30, str);
                    this.AddCommandText(CNLS.loadString("ExecutingSQL") + str);
                    scriptTrace.b(31, "Conn Platform:" + this.session.Platform.ToString());
                    scriptTrace.b(32, "Platform Script option:platform390:" + platform390.ToString());
                    scriptTrace.b(33, "Platform Script option:platformLUW:" + platformLUW.ToString());
                    // platform390 only affects DB390 sessions, and platformLUW only affects DBLUW,
                    // DBUNIX, DBLINUX, DBWINDOWS and DBAS400 sessions. For example, with
                    // platform390="off" on a DB390 session, every following statement is skipped
                    // until an option turns it back on.
                    bool runOnPlatform =
                        (platform390 && (this.session.Platform == DbPlatformName.DB390))
                        || (platformLUW && ((this.session.Platform == DbPlatformName.DBLUW)
                            || (this.session.Platform == DbPlatformName.DBUNIX)
                            || (this.session.Platform == DbPlatformName.DBLINUX)
                            || (this.session.Platform == DbPlatformName.DBWINDOWS)
                            || (this.session.Platform == DbPlatformName.DBAS400)));
                    if (!runOnPlatform)
                    {
                        continue;
                    }

                    bool blnBuilt = false;
                    // On DB390, statements that ParseProcedureStatement recognises as CREATE or
                    // DROP PROCEDURE go through the build routine instead of plain execution. The
                    // copy lets the parser rewrite its argument down to the procedure name while
                    // str keeps the full text.
                    if (this.session.Platform == DbPlatformName.DB390)
                    {
                        string stmtToBuild = string.Copy(str);
                        SPBuildOptions spBuildType = SPBuildOptions.NONE;
                        if (this.ParseProcedureStatement(ref stmtToBuild, ref spBuildType))
                        {
                            // The QUERYLEVEL build is run with a null statement and null name
                            // against the schema. A result that fails IsBuildSuccessful is thrown
                            // with the DataSet's XML as its message, so it is handled like any
                            // other statement failure.
                            if (queryLevelPending && (schemaXml != null) && (schemaXml.Length != 0))
                            {
                                XmlDocument schemaDoc = new XmlDocument();
                                schemaDoc.XmlResolver = null;
                                schemaDoc.LoadXml(schemaXml);
                                result = this.session.RunSql390Build(null, null, schemaDoc, SPBuildOptions.QUERYLEVEL);
                                if (!this.IsBuildSuccessful(result))
                                {
                                    throw new Exception(result.GetXml());
                                }
                                queryLevelPending = false;
                                scriptTrace.c(32, queryLevelPending.ToString());
                            }
                            result = null;
                            // A failed build that returned a DataSet is kept in the result list.
                            // When displayGrid is on, its error text from GetErrorMessage is also
                            // thrown if StringHelper.b accepts it. A successful build sets
                            // blnBuilt and skips plain execution; a failed one falls through and
                            // the statement is also run directly.
                            if (!this.TryBuildProcedure(str, schemaXml, out result, ref blnBuilt) && (result != null))
                            {
                                if (displayGrid)
                                {
                                    string errMsg = this.GetErrorMessage(result);
                                    if (StringHelper.b(errMsg))
                                    {
                                        throw new Exception(errMsg);
                                    }
                                }
                                resultSetList.Add(result);
                                scriptTrace.a(35, result.GetXml());
                            }
                        }
                    }
                    if (blnBuilt)
                    {
                        continue;
                    }

                    bool compileModeFailed = false;
                    // On DBLUW and DBLUWV9 sessions, a CREATE PROCEDURE statement is wrapped
                    // between psmd_set_compilemode(1) and psmd_set_compilemode(0), but only when
                    // the schema XML marks the platform as LUW.
                    bool isLuwCreateProcedure = this.IsLuwCreateProcedure(str, schemaXml);
                    if (isLuwCreateProcedure
                        && ((this.session.Platform == DbPlatformName.DBLUWV9) || (this.session.Platform == DbPlatformName.DBLUW)))
                    {
                        try
                        {
                            ArrayList sqlParams = new ArrayList();
                            DB2Parameter param = new DB2Parameter();
                            param.Direction = System.Data.ParameterDirection.Input;
                            param.Value = 1;
                            param.DB2Type = DB2Type.Integer;
                            sqlParams.Add(param);
                            // A failure to enable compile mode is logged but not rethrown, so the
                            // statement still runs; compileModeFailed then stops the later call
                            // that turns compile mode off.
                            result = this.session.ExecuteStoredRoutine("sysproc.psmd_set_compilemode", sqlParams);
                        }
                        catch (DB2Exception rcExc)
                        {
                            for (int cnt = 0; cnt < rcExc.Errors.Count; cnt++)
                            {
                                this.AddCommandText(cnt + ": "
                                    + CNLS.loadString("GeneralError") + ": "
                                    + rcExc.Errors[cnt].Message + ": "
                                    + rcExc.Errors[cnt].NativeError + ": "
                                    + rcExc.Errors[cnt].Source + ": "
                                    + rcExc.Errors[cnt].SQLState);
                            }

                            compileModeFailed = true;
                        }
                        catch (Exception exc)
                        {
                            this.AddCommandText(CNLS.loadString("GeneralErrorWindow", new string[] { exc.Message }));
                            compileModeFailed = true;
                        }
                    }

                    // Only text that starts with SELECT and a space, tab or newline counts as a
                    // query, and SELECT INTO is excluded. For example, "select a from t" and
                    // "SELECT\nA FROM T" are queries.
                    bool isQuery = false;
                    string upperStr = str.ToUpper();
                    if (upperStr.StartsWith("SELECT") && upperStr.Length > 6 && char.IsWhiteSpace(upperStr[6]) && !upperStr.StartsWith("SELECT INTO "))
                    {
                        isQuery = true;
                    }
                    try
                    {
                    result = this.session.ExecuteStatementDataSet(str);
                    if (isQuery)
                    {
                        XmlDocument outputDoc = new XmlDocument();
                        // For queries, "no data" is reported when there is no DataSet, when its
                        // XML is rejected by XmlOptionReader.a, or when the XML root has no child
                        // elements, meaning no rows were serialised.
                        if ((result == null)
                            || !XmlOptionReader.a(result.GetXml(), out outputDoc)
                            || (outputDoc.DocumentElement.ChildNodes.Count == 0))
                        {
                            this.AddCommandText(CNLS.loadString("NoDataRetrieved"));
                        }
                    }
                    // Results always go into the returned list; displayGrid only controls whether
                    // they are also added to the grid.
                    if (result != null)
                    {
                        if (displayGrid)
                        {
                            base.AddDataSet(result);
                        }
                        resultSetList.Add(result);
                        scriptTrace.a(40, result.GetXml());
                    }
                    }
                    finally
                    {
                    // Turns compile mode back off after the statement, also when it fails. Errors
                    // here are only logged, so they never stop the script even when
                    // continueOnError is false.
                    if (isLuwCreateProcedure && !compileModeFailed
                        && ((this.session.Platform == DbPlatformName.DBLUWV9) || (this.session.Platform == DbPlatformName.DBLUW)))
                    {
                        try
                        {
                            ArrayList sqlParams = new ArrayList();
                            DB2Parameter param = new DB2Parameter();
                            param.Direction = System.Data.ParameterDirection.Input;
                            param.Value = 0;
                            param.DB2Type = DB2Type.Integer;
                            sqlParams.Add(param);
                            result = this.session.ExecuteStoredRoutine("sysproc.psmd_set_compilemode", sqlParams);
                        }
                        catch (DB2Exception rcExc)
                        {
                            for (int i = 0; i < rcExc.Errors.Count; i++)
                            {
                                this.AddCommandText(i + ": "
                                    + CNLS.loadString("GeneralError") + ": "
                                    + rcExc.Errors[i].Message + ": "
                                    + rcExc.Errors[i].NativeError + ": "
                                    + rcExc.Errors[i].Source + ": "
                                    + rcExc.Errors[i].SQLState);
                            }
                        }
                        catch (Exception exc)
                        {
                            this.AddCommandText(CNLS.loadString("GeneralErrorWindow", new string[] { exc.Message }));
                        }
                    }
                    }
                }
                catch (DB2Exception exc)
                {
                    for (int cnt = 0; cnt < exc.Errors.Count; cnt++)
                    {
                        this.AddCommandText(cnt + ": "
                            + CNLS.loadString("GeneralError") + ": "
                            + exc.Errors[cnt].Message + ": "
                            + exc.Errors[cnt].NativeError + ": "
                            + exc.Errors[cnt].Source + ": "
                            + exc.Errors[cnt].SQLState);
                    }

                    // With errors on (the default), the first failing statement ends the whole
                    // script and the caller gets the exception instead of the partial result list.
                    if (!continueOnError)
                    {
                        throw exc;
                    }
                }
                catch (Exception exc)
                {
                    this.AddCommandText(CNLS.loadString("GeneralErrorWindow", new string[] { exc.Message }));
                    if (!continueOnError)
                    {
                        throw exc;
                    }
                }
            }
            scriptTrace.a(50, 0);
            return resultSetList;
        }

        /// <summary>
        /// Builds error text from a build DataSet's XML. It starts with the SeeErrorDetails text,
        /// then adds one record per child of the root in the form "name : " followed by each
        /// grandchild's text on its own line. Returns null when result is null or its XML is
        /// rejected by XmlOptionReader.a.
        /// </summary>
        private string GetErrorMessage(DataSet result)
        {
            string errMsg = null;
            if (result != null)
            {
                XmlDocument outputDoc = new XmlDocument();
                if (XmlOptionReader.a(result.GetXml(), out outputDoc))
                {
                    XmlNodeList list = outputDoc.DocumentElement.ChildNodes;
                    if (list != null)
                    {
                        errMsg = CNLS.loadString("SeeErrorDetails") + "\r\n";
                        foreach (XmlNode outerNode in list)
                        {
                            if (outerNode == null)
                            {
                                continue;
                            }
                            string errorRecord = outerNode.Name + " : ";
                            foreach (XmlNode node in outerNode)
                            {
                                if (node != null)
                                {
                                    // An OutputStatement grandchild whose text fails
                                    // StringHelper.b clears the record built so far for that
                                    // child and leaves the rest of it out.
                                    if ((string.Compare(CacheElem.OutputStatement.ToString(), node.Name) == 0)
                                        && !StringHelper.b(node.InnerText))
                                    {
                                        errorRecord = "";
                                        break;
                                    }
                                    else
                                    {
                                        errorRecord = errorRecord + node.InnerText + "\r\n";
                                    }
                                }
                            }
                            // A record is appended only when StringHelper.b accepts it, so cleared
                            // records are left out.
                            if (StringHelper.b(errorRecord))
                            {
                                errMsg = errMsg + errorRecord;
                            }
                        }
                    }
                }
            }
            return errMsg;
        }

        /// <summary>
        /// Returns true only when the statement is a recognised procedure statement, schemaXml is
        /// non-empty, and the build succeeds; built mirrors that result. On LUW schemas with a
        /// DB2V8 connection, a plain CREATE (BUILD) is upgraded to BUILD_DEBUG.
        /// </summary>
        private bool TryBuildProcedure(string statement, string schemaXml, out DataSet result, ref bool built)
        {
            bool blnResult = false;
            built = false;
            result = null;
            if ((statement == null) || (statement.Length == 0))
            {
                return blnResult;
            }
            if ((schemaXml != null) && (schemaXml.Length != 0))
            {
                string stmt = statement;
                SPBuildOptions spBuildType = SPBuildOptions.NONE;
                // stmt is reduced to the procedure name, while the original statement is still
                // passed whole to BuildProcedure.
                blnResult = this.ParseProcedureStatement(ref stmt, ref spBuildType);
                if (!blnResult)
                {
                    return blnResult;
                }
                if (this.IsLuwPlatform(schemaXml)
                    && (spBuildType == SPBuildOptions.BUILD)
                    && (this.version == DbPlatformVersion.DB2V8))
                {
                    spBuildType = SPBuildOptions.BUILD_DEBUG;
                }
                blnResult = this.BuildProcedure(statement, stmt, schemaXml, spBuildType, out result);
                if (blnResult)
                {
                    built = true;
                }
            }
            return blnResult;
        }

        /// <summary>
        /// Returns false without calling the session if any of statement, procedureName or
        /// schemaXml is null or empty. Otherwise it loads the schema, runs the build, and judges
        /// the returned DataSet with IsBuildSuccessful, which throws when no OUTPUT table with rows
        /// is present.
        /// </summary>
        private bool BuildProcedure(string statement, string procedureName, string schemaXml, SPBuildOptions buildOption, out DataSet result)
        {
            bool blnResult = false;
            result = null;
            if ((statement == null) || (statement.Length == 0)
                || (procedureName == null) || (procedureName.Length == 0)
                || (schemaXml == null) || (schemaXml.Length == 0))
            {
                return blnResult;
            }
            XmlDocument schemaDoc = null;
            schemaDoc = new XmlDocument();
            schemaDoc.XmlResolver = null;
            schemaDoc.LoadXml(schemaXml);
            result = this.session.RunSql390Build(statement, procedureName, schemaDoc, buildOption);
            blnResult = this.IsBuildSuccessful(result);
            return blnResult;
        }

        /// <summary>
        /// Reads the OUTPUT column of the first row in the OUTPUT table. An empty or missing
        /// DataSet, table or row throws rather than returning false, while an empty value returns
        /// false.
        /// </summary>
        private bool IsBuildSuccessful(DataSet result)
        {
            bool blnResult = false;
            if ((result == null)
                || (result.Tables.Count == 0)
                || (result.Tables[RoutineConstant.OUTPUT.ToString()] == null)
                || (result.Tables[RoutineConstant.OUTPUT.ToString()].Rows.Count == 0))
            {
                throw new Exception(CNLS.loadString("GeneralError"));
            }
            DataRow dr = result.Tables[RoutineConstant.OUTPUT.ToString()].Rows[0];
            if ((dr[RoutineConstant.OUTPUT.ToString()] == null) || dr.IsNull(RoutineConstant.OUTPUT.ToString()))
            {
                return blnResult;
            }
            string str3 = (string)dr[RoutineConstant.OUTPUT.ToString()];
            if ((str3 == null) || (str3.Length == 0))
            {
                return blnResult;
            }
            // The exact strings "1.15", "0" and "4" count as success before any numeric parsing.
            // Any other value must parse as a decimal between 1.15 and 1.2 inclusive. For example,
            // "1.18" passes, "1.3" fails, and non-numeric text throws from Convert.ToDecimal.
            if ((string.Compare(str3, "1.15") == 0)
                || (string.Compare(str3, "0") == 0)
                || (string.Compare(str3, "4") == 0))
            {
                blnResult = true;
                return blnResult;
            }
            decimal num = Convert.ToDecimal(str3, System.Globalization.CultureInfo.InvariantCulture);
            decimal num2 = new decimal(1.15d);
            decimal num3 = new decimal(1.2d);
            if ((num.CompareTo(num2) >= 0) && (num.CompareTo(num3) <= 0))
            {
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// Tells whether the statement is a PROCEDURE statement, optionally preceded by CREATE
        /// (build option BUILD) or DROP (DESTROY), and rewrites statement to the procedure name.
        /// Trace: "CREATE PROCEDURE S.P1 (IN X INT)" becomes "PROCEDURE S.P1 (IN X INT)", then
        /// "S.P1 (IN X INT)", then "S.P1", and returns true with BUILD.
        /// </summary>
        private bool ParseProcedureStatement(ref string statement, ref SPBuildOptions buildOption)
        {
            bool blnResult = false;
            char[] delimiter = new char[] { ' ' };
            string[] guts = null;
            try
            {
                if ((statement == null) || (statement.Length == 0))
                {
                    return blnResult;
                }
                statement = statement.Trim();
                if (statement.Length == 0)
                {
                    return blnResult;
                }
                guts = statement.Split(delimiter, 2);
                if ((guts != null) && (guts.Length != 0) && (guts[0] != null) && (guts[0].Length != 0))
                {
                    // Keywords are matched case-insensitively on the first space-delimited word. A
                    // first word that is neither keyword leaves buildOption unchanged, so a bare
                    // "PROCEDURE X" still returns true with the caller's option.
                    if (string.Compare(guts[0], SqlStatement.CREATE.ToString(), true) == 0)
                    {
                        buildOption = SPBuildOptions.BUILD;
                        statement = statement.Substring(6);
                    }
                    else if (string.Compare(guts[0], SqlStatement.DROP.ToString(), true) == 0)
                    {
                        // DESTROY is set only when text remains after the DROP keyword.
                        statement = statement.Substring(4);
                        statement = statement.Trim();
                        if (statement.Length != 0)
                        {
                            buildOption = SPBuildOptions.DESTROY;
                        }
                    }
                }
                if ((statement == null) || (statement.Length == 0))
                {
                    return blnResult;
                }
                statement = statement.Trim();
                if (statement.Length == 0)
                {
                    return blnResult;
                }
                // The second word must be PROCEDURE, so for example "CREATE OR REPLACE PROCEDURE
                // P" returns false and the statement is run as plain SQL.
                guts = statement.Split(delimiter, 2);
                if ((guts == null) || (guts.Length == 0) || (guts[0] == null) || (guts[0].Length == 0))
                {
                    return blnResult;
                }
                if (string.Compare(guts[0], SqlStatement.PROCEDURE.ToString(), true) != 0)
                {
                    return blnResult;
                }
                statement = statement.Substring(SqlStatement.PROCEDURE.ToString().Length);
                if (statement.Length == 0)
                {
                    return blnResult;
                }
                statement = statement.Trim();
                if (statement.Length == 0)
                {
                    return blnResult;
                }
                // The name ends at the first space, newline or "(". When none is found, the whole
                // remainder is the name: "DROP PROCEDURE P2" ends with statement "P2" and returns
                // true.
                int idx = statement.IndexOfAny(new char[] { ' ', '\n', '(' });
                if (idx <= 0)
                {
                    blnResult = true;
                    return blnResult;
                }
                statement = statement.Substring(0, idx);
                if (statement.Length == 0)
                {
                    return blnResult;
                }
                statement = statement.Trim();
                if (statement.Length == 0)
                {
                    return blnResult;
                }
                blnResult = true;
            }
            catch
            {
                // Any exception yields false, but statement may already have been partly rewritten
                // through the ref parameter.
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// Reads the PlatformType/platformTypeLUW element from the schema XML and converts its text
        /// with Convert.ToBoolean, which accepts "true" or "false" in any case. A missing node,
        /// unparsable XML or other text gives false.
        /// </summary>
        private bool IsLuwPlatform(string xml)
        {
            bool blnResult = false;
            try
            {
                XmlDocument doc = new XmlDocument();
                if (XmlOptionReader.a(xml, out doc))
                {
                    string xpath = CacheElem.PlatformType.ToString() + "/" + CacheElem.platformTypeLUW.ToString();
                    XmlNode objNode = doc.SelectSingleNode(xpath);
                    if (objNode != null)
                    {
                        if (StringHelper.b(objNode.InnerText))
                        {
                            blnResult = Convert.ToBoolean(objNode.InnerText);
                        }
                    }
                }
            }
            catch
            {
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// True only when the schema marks the platform as LUW and the statement's first two
        /// space-separated words are CREATE and PROCEDURE, both compared case-insensitively. Any
        /// exception gives false.
        /// </summary>
        private bool IsLuwCreateProcedure(string statement, string schemaXml)
        {
            bool blnResult = false;
            char[] delimiter = new char[] { ' ' };
            string[] guts = null;
            bool blnCreate = false;
            try
            {
                blnCreate = this.IsLuwPlatform(schemaXml);
                if (blnCreate)
                {
                    blnCreate = false;
                    if ((statement != null) && (statement.Length != 0))
                    {
                        statement = statement.Trim();
                        if (statement.Length != 0)
                        {
                            guts = statement.Split(delimiter, 2);
                            if ((guts != null) && (guts.Length != 0) && (guts[0] != null) && (guts[0].Length != 0)
                                && (string.Compare(guts[0], SqlStatement.CREATE.ToString(), true) == 0))
                            {
                                // Drops the leading keyword so that the next split sees the
                                // following word. The parameter is a local copy, so the caller's
                                // statement is unchanged.
                                statement = statement.Substring(6);
                                blnCreate = true;
                            }
                        }
                    }
                }
                if (blnCreate && (statement != null) && (statement.Length != 0))
                {
                    statement = statement.Trim();
                    if (statement.Length != 0)
                    {
                        guts = statement.Split(delimiter, 2);
                        if ((guts != null) && (guts.Length != 0) && (guts[0] != null) && (guts[0].Length != 0)
                            && (string.Compare(guts[0], SqlStatement.PROCEDURE.ToString(), true) == 0))
                        {
                            blnResult = true;
                        }
                    }
                }
            }
            catch
            {
                blnResult = false;
            }
            return blnResult;
        }

        /// <summary>
        /// Runs the script with no schema XML and discards the returned list of result sets;
        /// results still reach the grid through AddDataSet when displayGrid is on.
        /// </summary>
        public void RunScript(string script)
        {
            this.ExecuteScript(script, null);
        }
    }
}
