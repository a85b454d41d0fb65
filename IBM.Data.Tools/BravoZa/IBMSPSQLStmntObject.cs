/*
 * Holds one SQL statement of a stored procedure and builds the text that surrounds it in generated
 * procedure code. Each statement is named from a static counter shared by all instances. Its
 * return type is kept both as a display string and as a CALLER, CLIENT or NONE code, and it
 * round-trips through XML with ToXML or Persist and the XmlNode constructor. For generation,
 * ReplaceTheQuestionMarks builds SQLStmntBody from SQLStatement. SetUpCursorsAndSQLStmntBody then
 * reads that body to build the cursor declaration, handlers and final body, so it must run second.
 * GetTheParameters and AnalyzeTheResultSetDataType fill parameter and result-set lists through the
 * analyzer and parser passed in.
 */
namespace IBM.Data.Tools.BravoZa
{
	using System;
	using System.Xml; 
	using System.Collections;
	using System.Runtime.InteropServices;
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	using IBM.Data.Tools.Utilities.Common;


	/// <summary>
	/// A SQL statement of a stored procedure, with the code generated around it.
	/// </summary>
   
    [Guid("8FC0F7F2-B22A-4c42-B6DC-17570AC2B03F")]
    public class IBMSPSQLStmntObject
    {
        private string m_name;
        protected string m_SQLStatement;
        private string m_SQLReturnType;
        private int m_SQLOrder;
        /// <summary>
        /// Return-type code (CALLER, CLIENT or NONE), set only by the SQLReturnType setter when the
        /// display string matches one of three resource strings; an unmatched string leaves the
        /// previous code in place.
        /// </summary>
        private string m_XMLSQLReturnType;
        private bool m_selectedStatementForReturn;
        /// <summary>
        /// Typed as Enum, but DecideSQLCommandType only ever stores SQLCommandTypes values here.
        /// </summary>
        private Enum m_sqlCommandType;
        /// <summary>
        /// When false, GetTheParameters returns null without parsing; the default constructor sets
        /// it true, the XmlNode constructor leaves it false.
        /// </summary>
        private bool m_sqlTextDirty;
        private string m_cursorDecl;
        /// <summary>
        /// Appended to with += by declareNonRtrnTypeCursors, so it grows on each generation pass
        /// unless InitSQLStmntCodeGenVars clears it first.
        /// </summary>
        private string m_SQLExtraHandlers;
        /// <summary>
        /// Also appended to with += by declareNonRtrnTypeCursors; a null start concatenates as
        /// empty text.
        /// </summary>
        private string m_SQLExtraVariableDecls;
        private string m_stmntBody;
        /// <summary>
        /// When true, the generated cursor declarations leave out the WITH RETURN clause.
        /// </summary>
        public bool AS400;
        public bool OS390;

        /// <summary>
        /// Placeholder column name, used when the parser reports no result-set columns.
        /// </summary>
        public static string DEFAULT_COLUMN_RESULT_SET_NAME = "ResultSetColumnName";
        private static string DEFAULT_SP_SQL_NAME = "DB2_SP_SQL";
        /// <summary>
        /// Fallback default statement when no user setting or known platform applies.
        /// </summary>
        private static string DEFAULT_SP_SQL_STATEMENT = "Select PROCNAME, PROCSCHEMA from SYSCAT.PROCEDURES";
        public static string DEFAULT_OS390_SQL_STATEMENT = "Select NAME, SCHEMA from SYSIBM.SYSROUTINES";
        public static string DEFAULT_LUW_SQL_STATEMENT = "Select ROUTINENAME, ROUTINESCHEMA from SYSIBM.SYSROUTINES";
        /// <summary>
        /// Holds the localized client string, so a new statement starts with the client return
        /// type.
        /// </summary>
        private static string SQL_RETURN_TYPE_CALLER = IBM.Data.Tools.Utilities.Common.CNLS.loadString("SP_SQL_RETURN_CLIENT");
        /// <summary>
        /// The three codes below are stored in m_XMLSQLReturnType and compared in
        /// SetUpCursorsAndSQLStmntBody to pick the cursor style.
        /// </summary>
        public static string SQL_CALLER_RTRN_TYPE = "CALLER";
        public static string SQL_CLIENT_RTRN_TYPE = "CLIENT";
        public static string SQL_NON_RTRN_TYPE = "NONE";
        /// <summary>
        /// Shared by every instance; GetAName reads it and then increments it, so successive names
        /// end in 1, 2, 3 and so on.
        /// </summary>
        private static int m_nameID = 1;
        /// <summary>
        /// Shared default text given to new statements through DefaultSQLStatement;
        /// SetTheDefaultSPSQLStatement replaces it.
        /// </summary>
        private static string m_defaultSQLStatement = DEFAULT_SP_SQL_STATEMENT;
        
        public enum SQLCommandTypes
        {
            EXPRESSION,
            SELECT,
            DELETE,
            INSERT,
            UPDATE,
            NONE
        }

        /// <summary>
        /// Resets the shared counter, so the next GetAName call produces a name ending in 1.
        /// </summary>
        public static void InitializeNameIDNumber()
        {
            m_nameID = 1;
        }

        /// <summary>
        /// A user-configured script for the platform wins. Otherwise LUW and VE share one catalog
        /// query and OS390 gets its own. Any other platform falls back to the SYSCAT.PROCEDURES
        /// query.
        /// </summary>
        public static void SetTheDefaultSPSQLStatement(IBM.Data.Tools.db2vcxml.DbPlatformName platForm)
        {
            string newDefaultScript;
            if (IBM.Data.Tools.db2vcxml.UserSettingsUtil.getDefaultScript(platForm, IBM.Data.Tools.db2vcxml.ObjectType.SP, out newDefaultScript))
            {
                m_defaultSQLStatement = newDefaultScript;
            }
            else if (platForm.Equals(IBM.Data.Tools.db2vcxml.DbPlatformName.LUW) || platForm.Equals(IBM.Data.Tools.db2vcxml.DbPlatformName.VE))
            {
                m_defaultSQLStatement = IBMSPSQLStmntObject.DEFAULT_LUW_SQL_STATEMENT;
            }
            else if(platForm.Equals(IBM.Data.Tools.db2vcxml.DbPlatformName.OS390))
            {
                m_defaultSQLStatement = IBMSPSQLStmntObject.DEFAULT_OS390_SQL_STATEMENT;
            }
            else
            {
                m_defaultSQLStatement = DEFAULT_SP_SQL_STATEMENT;
            }
        }

        /// <summary>
        /// The name is taken first and so uses up one counter value. The return type goes through
        /// its setter so the matching code is filled in, and the dirty flag is set last so the
        /// first GetTheParameters call parses.
        /// </summary>
        public IBMSPSQLStmntObject()
        {
            m_name = GetAName();
            m_SQLStatement = DefaultSQLStatement;
            this.SelectedStatementForReturn = false;
            SQLReturnType = SQL_RETURN_TYPE_CALLER;
            InitSQLStmntCodeGenVars();
            SQLTextDirty = true;
        }

        /// <summary>
        /// Needed before regenerating, because the handler and variable-declaration strings are
        /// built by appending.
        /// </summary>
        public void InitSQLStmntCodeGenVars()
        {
            this.SQLCursorDecl = null;
            m_SQLExtraHandlers = null;
            m_SQLExtraVariableDecls = null;
        }

        /// <summary>
        /// Virtual, so a derived class can supply its own starting text.
        /// </summary>
        protected virtual string DefaultSQLStatement
        {
            get { return m_defaultSQLStatement; }
        }

        public virtual bool SQLTextDirty
        {
            set { m_sqlTextDirty = value; }
            get { return m_sqlTextDirty; }
        }

        public Enum SQLCommandType
        {
            set { m_sqlCommandType = value; }
            get { return m_sqlCommandType; }
        }

        /// <summary>
        /// Classifies by prefix only, after trimming and upper-casing: "  select a from t" gives
        /// SELECT, "VALUES 1" gives EXPRESSION, and a null or blank statement gives NONE.
        /// </summary>
        public void DecideSQLCommandType()
        {
            string cmdText = this.SQLStatement;
            if (cmdText != null)
            {
                cmdText = cmdText.Trim().ToUpperInvariant();
            }
            if (cmdText == null || cmdText == "")
            {
                SQLCommandType = SQLCommandTypes.NONE;
            }
            else if (cmdText.StartsWith("SELECT"))
            {
                SQLCommandType = SQLCommandTypes.SELECT;
            }
            else if (cmdText.StartsWith("DELETE"))
            {
                SQLCommandType = SQLCommandTypes.DELETE;
            }
            else if (cmdText.StartsWith("INSERT"))
            {
                SQLCommandType = SQLCommandTypes.INSERT;
            }
            else if (cmdText.StartsWith("UPDATE"))
            {
                SQLCommandType = SQLCommandTypes.UPDATE;
            }
            else
            {
                SQLCommandType = SQLCommandTypes.EXPRESSION;
            }
        }

        /// <summary>
        /// The base version returns null for every input; derived classes can override it.
        /// </summary>
        public virtual string ValidateForReturnType(Enum outPutType)
        {
            return null;
        }

        public int SQLOrder
        {
            get { return m_SQLOrder; }
            set { m_SQLOrder = value; }
        }

        public string SQLStmntBody
        {
            get { return m_stmntBody; }
            set { m_stmntBody = value; }
        }

        public string SQLCursorDecl
        {
            set { m_cursorDecl = value; }
            get { return m_cursorDecl; }
        }

        public string Name
        {
            get { return m_name; }
            // A null or blank value is replaced by a generated name, which advances the shared
            // counter; otherwise the trimmed text is kept. Either way it passes through
            // FormatUserIdentifier.
            set 
            {
                if (value == null)
                    value = GetAName();
                else
                {
                    string val = value.Trim();
                    if (val == null || val.Trim().Length == 0)
                        val = GetAName();
                    value = val;
                }
                m_name = Utilities.FormatUserIdentifier(value); 
            }
        }

        /// <summary>
        /// Cuts the text just before the first " where " found case-insensitively; "select a from t
        /// where b=1" becomes "select a from t ". A WHERE preceded by a newline or tab instead of a
        /// space is not found, and the text is returned as is.
        /// </summary>
        private string stripOutTheWhereClause(string str)
        {
            if (str == null || str.Trim().Length == 0)
                return str;

            string tmp = str.Trim().ToLowerInvariant();
            int inde = tmp.IndexOf(" where ");
            if (inde == -1)
                return str;
            return (str.Substring(0,inde));
        }

        public string SQLReturnType
        {
            get 
            { 
                return m_SQLReturnType; 
            }
            // Null or empty becomes the default display string. The display string is always
            // stored, even when it matches none of the three resource strings.
            set
            {
                if (value == null || value == "")
                    value = SQL_RETURN_TYPE_CALLER;
                if (value.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("SP_SQL_RETURN_CALLER")))
                {
                    m_XMLSQLReturnType = SQL_CALLER_RTRN_TYPE;
                }
                else if (value.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("SP_SQL_RETURN_CLIENT")))
                {
                    m_XMLSQLReturnType = SQL_CLIENT_RTRN_TYPE;
                }
                else if (value.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("SP_SQL_RETURN_NONE")))
                {
                    m_XMLSQLReturnType = SQL_NON_RTRN_TYPE;
                }
                m_SQLReturnType = value;
            }
        }

        /// <summary>
        /// Read-only code view of the return type, consumed by SetUpCursorsAndSQLStmntBody.
        /// </summary>
        public string SQLRtrnType
        {
            get 
            { 
                return m_XMLSQLReturnType;
            }
        }

        public string SQLSpecialHandlers
        {
            set 
            { 
                m_SQLExtraHandlers = value; 
            }
            get 
            { 
                return m_SQLExtraHandlers; 
            }
        }

        public virtual string SQLStatement
        {
            // Removes every trailing semicolon, so "a;;" becomes "a". A semicolon followed by
            // trailing spaces is kept.
            set
            {
                if (value != null) 
                {
                    while (value.EndsWith(";"))
                    {
                        value = value.Substring(0, value.Length - 1);
                    }
                }
                m_SQLStatement = value;
            }
            get
            {
                return m_SQLStatement;
            }
        }

        public string SQLSpecialVariableDecls
        {
            set { m_SQLExtraVariableDecls = value; }
            get { return m_SQLExtraVariableDecls; }
        }

        /// <summary>
        /// Prefix for generated names; overriding it changes the prefix, but the counter stays
        /// shared with the base class.
        /// </summary>
        protected virtual string DefaultSQLName
        {
            get { return DEFAULT_SP_SQL_NAME; }
        }

        /// <summary>
        /// Every call advances the shared counter, even when the name is later discarded.
        /// </summary>
        public string GetAName()
        {
            string name = DefaultSQLName + m_nameID.ToString();
            m_nameID++;
            return name;
        }

        public override string ToString()
        {
            return Utilities.FormatUserIdentifier(m_name);
        }

        //parse the SQL and get the parameters 
        public ArrayList GetTheParameters(
            LandaNexQLAnalyzer sqA, 
            out string error)
        {
            // Returns null, not an empty list, when the statement is not dirty; this method never
            // clears the flag.
            error = null;

            if (!this.SQLTextDirty)
            {
                return null;
            }

            ArrayList paramList = sqA.GetTheParametersInTheSQLStmnt(
                 this.m_SQLStatement, 
                 out error, 
                 false);
            // When the analyzer reports an error, its list is discarded and rebuilt from the keys
            // that Utilities.GetTheSQLParameters finds. The error is still returned to the caller
            // through the out parameter.
            if (error != null)
            {
                paramList.Clear();
                // Clears the analyzer's stored error so the failure does not carry over to the
                // next statement analyzed with the same instance.
                sqA.LastError = null;


                //ok...the parameter values are not good...revert..
                SortedList tmpList = Utilities.GetTheSQLParameters(
                    this.m_SQLStatement, 
                    this.Name);
                // With no fallback list, the empty list is returned and no Origin entries are
                // added.
                if (tmpList == null)
                {
                    return paramList;
                }
                IEnumerator keyList = tmpList.Keys.GetEnumerator();
                while (keyList.MoveNext())
                {
                    string key = keyList.Current as string;
                    DB2Param param = new DB2Param(key);
                    // Parameters built by the fallback path are marked so their names cannot be
                    // changed.
                    param.NoNameChangedAllowed = true;
                    paramList.Add(param);
                }
            }

            // Each parameter records this statement in its Origin, keyed by the statement's
            // current Name.
            foreach (DB2Param param in paramList)
            {
                param.Origin.Add(
                    this.Name, 
                    this);
            }

            return paramList;
        }

        //examine and replace the question marks in the statement with our param names
        public void ReplaceTheQuestionMarks(
           SortedList paramList, 
           string procName)
        {
            // Gathers the positions of every "?" and ":" into a list sorted by position, so
            // markers are handled in text order. Each marker takes the paramList entry whose key
            // is the running count 0, 1, 2… The lookup is by key, not by position.
            string sql = this.SQLStatement.Trim();

            // ok...first to find out where the "?" are located
            SortedList inxList = new SortedList();
            ArrayList paramNameList = new ArrayList();

            int inx = sql.IndexOf("?");
            while (inx != -1)
            {
                inxList.Add(inx, "Q");
                inx = sql.IndexOf(
                    "?",
                    inx + 1);
            }

            inx = sql.IndexOf(":");
            while (inx != -1)
            {
                inxList.Add(inx, "C");
                inx = sql.IndexOf(
                    ":",
                    inx + 1);
            }           

            string newSql = null;
            int paramMax = 0;
            IEnumerator inxEnum = inxList.Keys.GetEnumerator();
            int curentInx = 0;
            string paramName = null;
            while (inxEnum.MoveNext())
            {
                inx = (int)inxEnum.Current;

                string key = inxList[inx] as string;
                // Once paramList runs out, paramName is null, so the marker is replaced by
                // nothing.
                if (paramMax < paramList.Count)
                {
                    IBMSPParamObject list = (IBMSPParamObject)paramList[paramMax];
                    // For "a = ? and b = ?" with entries P1 and P2, the body becomes "a =  P1  and
                    // b =  P2"; the surrounding spaces keep names apart from neighbouring text.
                    paramName = " " + list.paramName + " ";
                }
                else
                {
                    paramName = null;                    
                }

                // Copies the text between the end of the previous marker and this one.
                newSql += (sql.Substring(curentInx, (inx - curentInx)));
                // A colon marker keeps its own host-variable name, taken from the SQL text, and
                // uses up its one paramList slot like a "?" marker.
                if (!key.Equals("Q"))
                {
                    string sqlSubStr = sql.Substring(inx);
                    paramName = 
                        LandaNexQLAnalyzer.GetTheParamName(
                        sqlSubStr, 
                        0);
                    inx = inx + paramName.Length;
                }

                newSql += paramName;
                // Moves past the marker character, so the "?" itself is not copied.
                curentInx = inx + 1;
                paramMax++;
            } // while inex...harvest indexes

            if (paramMax == 0)
            {
                // no question marks or colons, the statement is used as it is
                this.SQLStmntBody = this.SQLStatement.Trim();
                    return;
            }

            // When the last marker is the final character, curentInx equals the length and
            // Substring adds an empty string.
            if (curentInx <= sql.Length)
            {
                newSql += (sql.Substring(curentInx));
            }
            
            this.SQLStmntBody = newSql.Trim();
        }

        //create our object from XML 
        public IBMSPSQLStmntObject(System.Xml.XmlNode XMLSql)
        {
            // Reads the ORDER, SQLNAME, RETURNTYPE and SQL children, and a missing child throws.
            // The default constructor does not run, so the dirty flag stays false and the
            // code-generation strings stay null. The SQL text is stored directly, without the
            // setter's semicolon stripping.
            SQLOrder = System.Xml.XmlConvert.ToInt32(XMLSql.SelectSingleNode("ORDER").InnerText.Trim());
            Name = Utilities.FormatModelIdentifier(XMLSql.SelectSingleNode("SQLNAME").InnerText);
            SQLReturnType = XMLSql.SelectSingleNode("RETURNTYPE").InnerText.Trim();
            this.m_SQLStatement = XMLSql.SelectSingleNode("SQL").InnerText.Trim();
        }

        //wrote our object out in XML 
        public void ToXML(XmlTextWriter writer)
        {
            // Writes the same element names that the XmlNode constructor reads. That constructor
            // looks them up by name, so their order here does not matter to it.
            writer.WriteStartElement("SQL_STATEMENT");
            writer.WriteElementString("SQLNAME", Utilities.ParseUserIdentifier(Name));
            writer.WriteElementString("RETURNTYPE", SQLReturnType);
            writer.WriteElementString("SQL", m_SQLStatement);
            writer.WriteElementString("ORDER", System.Xml.XmlConvert.ToString(this.SQLOrder));
            writer.WriteEndElement();
        }

        //generate our wrap code 
        private void declareNonRtrnTypeCursors()
        {
            // For the NONE return type, builds a flag variable "AT_" + name + "_END" that starts
            // at 0. A not-found handler sets it to 1. The body opens the cursor, carries a
            // commented fetch-loop template that tests the flag, and closes the cursor.
            string retStmnt;
            string localATEnd = Utilities.ParseUserIdentifier(this.Name);
            localATEnd = "AT_" + localATEnd + "_END";
            localATEnd = Utilities.ParseUserIdentifier(Utilities.FormatModelIdentifier(localATEnd));

            retStmnt = "-- " + CNLS.loadString("CODE_GEN_NON_RTRN_COMMENT");
            retStmnt = retStmnt + "\r\nDECLARE " + localATEnd + " \tINT\tDEFAULT\t0;";
            this.m_SQLExtraVariableDecls += retStmnt;

            retStmnt = "DECLARE\t" + this.Name + " CURSOR FOR\r\n";
            retStmnt = retStmnt + "\t" + this.SQLStmntBody + ";";
            // Colons are replaced by spaces in the cursor text, so ":X" host variables read as
            // plain " X" names.
            this.SQLCursorDecl = retStmnt.Replace(":", " ");

            retStmnt = "-- " + CNLS.loadString("CODE_GEN_NON_RTRN_CODE_CMNT1") + "\r\n";
            retStmnt = retStmnt + "DECLARE CONTINUE HANDLER FOR not found SET " + localATEnd + " = 1;";
            m_SQLExtraHandlers += retStmnt;

            retStmnt = "-- " + CNLS.loadString("CODE_GEN_NON_RTRN_CMNT4") + "\r\n";
            retStmnt = retStmnt + "OPEN " + this.Name + ";\r\n";
            retStmnt = retStmnt + "\r\n-- " + CNLS.loadString("CODE_GEN_NON_RTRN_CODE_CMNT2") + "\r\n";
            retStmnt = retStmnt + "-- FETCH " + this.Name + " INTO <var1> <var2> ...;\r\n";
            retStmnt = retStmnt + "-- WHILE (" + localATEnd + " = 0) DO\r\n";
            retStmnt = retStmnt + "--\t" + CNLS.loadString("CODE_GEN_NON_RTRN_CODE_CMNT3") + "\r\n";
            retStmnt = retStmnt + "--\tFETCH " + this.Name + " INTO <var1> <var2> ...;\r\n";
            retStmnt = retStmnt + "-- END WHILE;\r\n\r\n";
            retStmnt = retStmnt + "CLOSE " + this.Name + ";\r\n";
            // The statement body is replaced by the open/close block; the SELECT text now lives
            // only in the cursor declaration.
            this.SQLStmntBody = retStmnt;

        }

        //generate the caller return data type wrap code 
        private void declareCallerRtrnTypeCursors()
        {
            // Removes colons before building the caller-result cursor. The cursor declaration has
            // to be built before genrateSQLOpenBdyStmnt overwrites the body.
            string retStmnt = this.SQLStmntBody;
            if (retStmnt != null && 
                retStmnt.IndexOf(":") != -1)
            {
                retStmnt = retStmnt.Replace(":", " ");
            }

            string localsqlsp = "DECLARE " + this.Name + " CURSOR ";

            if (!AS400)
            {
                localsqlsp = localsqlsp + " WITH RETURN TO CALLER FOR \r\n\t" + retStmnt + ";";
            }
            else
            {
                localsqlsp = localsqlsp + " FOR \r\n\t" + retStmnt + ";";
            }
                
            this.SQLCursorDecl = localsqlsp;

            genrateSQLOpenBdyStmnt();

        }

        //generate the client return data type wrap code 
        private void declareClientRtrnTypeCursors()
        {
            // Client-result cursor, built the same way as the caller one but declared WITH RETURN;
            // on AS400 neither clause is added.
            string localsqlsp = "DECLARE " + this.Name + " CURSOR ";
            if (!AS400)
            {
                localsqlsp = localsqlsp + "WITH RETURN FOR \r\n\t" +
                    this.SQLStmntBody + ";";
            }
            else
            {
                localsqlsp = localsqlsp + " FOR \r\n\t" +
                    this.SQLStmntBody + ";";
            }

            this.SQLCursorDecl = localsqlsp.Replace(":", " ");

            genrateSQLOpenBdyStmnt();
        }

        //generate the Open Cursor stmnt for the body
        private void genrateSQLOpenBdyStmnt()
        {
            // Overwrites SQLStmntBody with just the OPEN statement, so callers must have copied
            // the SELECT text into the cursor declaration beforehand.
            string retStmnt = "\r\n-- " +
                CNLS.loadString("CODE_GEN_OPEN_CURSOR_COMMENT") + "\r\n";
            retStmnt = retStmnt + "OPEN " + this.Name + ";";
            this.SQLStmntBody = retStmnt;
        }

        /// <summary>
        /// Expects the body produced by ReplaceTheQuestionMarks and returns null when it is empty.
        /// A body starting with SELECT becomes a cursor, styled by the return-type code. Any other
        /// body gets colons replaced by spaces, a leading line break and a closing semicolon. It
        /// does not clear the appended handler and variable strings itself.
        /// </summary>
        public virtual string SetUpCursorsAndSQLStmntBody()
        {
            this.SQLCursorDecl = null;
            string retStmnt = SQLStmntBody;

            if (retStmnt == null ||
                retStmnt.Trim().Length == 0)
            {
                return null;
            }

            retStmnt = retStmnt.Trim();
            this.SQLStmntBody = retStmnt;

            if (retStmnt.ToUpperInvariant().StartsWith("SELECT"))
            {
                // Any value other than NONE or CALLER, null included, is treated as CLIENT.
                if (SQL_NON_RTRN_TYPE.Equals(this.SQLRtrnType))
                {
                    this.declareNonRtrnTypeCursors();

                }
                else if (SQL_CALLER_RTRN_TYPE.Equals(this.SQLRtrnType))
                {
                    this.declareCallerRtrnTypeCursors();
                }
                else
                {
                    this.declareClientRtrnTypeCursors();
                }
            }
            else
            {
                this.SQLStmntBody =
                    "\r\n" + this.SQLStmntBody.Replace(":", " ") + ";";
            } // if not select
            return this.SQLStmntBody;
        }

        public bool SelectedStatementForReturn
        {
            get 
            { 
                return m_selectedStatementForReturn; 
            }
            set 
            { 
                m_selectedStatementForReturn = value; 
            }
        }

        //looks at the SQL statement and gets the ret data type.
        public SortedList AnalyzeTheResultSetDataType(
            bool scalar,
            IBMSPMetaDataParser parser,
            out bool status,
            bool isOS390,
            bool isAS400)
        {
            // Only the statement selected for return is analyzed; every other statement returns
            // null with status left true.
            status = true;
            if (!SelectedStatementForReturn)
            {
                return null;
            }
            string sql = SQLStatement;

            if (sql != null)
            {
                sql = sql.Trim();
            }

            // With scalar set, an empty statement continues; a null one returns null.
            if (sql == null || (sql == "" && !scalar))
            {
                return null;
            }

            // Text that starts with none of these keywords is treated as an expression and
            // wrapped. On OS390 or AS400, "CURRENT DATE" becomes "Select CURRENT DATE from
            // SYSIBM.SYSDUMMY1". Elsewhere, "1;" becomes "VALUES(1;)" and the semicolon before the
            // closing parenthesis is then removed, giving "VALUES(1)".
            if (!sql.ToUpperInvariant().StartsWith("VALUES") &&
                !sql.ToUpperInvariant().StartsWith("SELECT") &&
                !sql.ToUpperInvariant().StartsWith("INSERT") &&
                !sql.ToUpperInvariant().StartsWith("UPDATE") &&
                !sql.ToUpperInvariant().StartsWith("DELETE"))
            {
                if (isOS390 || isAS400)
                {
                    if (sql.EndsWith(";"))
                    {
                        sql = sql.Remove(sql.Length - 1);
                    }

                    sql = "Select " + sql + " from SYSIBM.SYSDUMMY1";
                }
                else
                {
                    sql = "VALUES(" + sql + ")";
                    if (sql[sql.Length - 2].Equals(';'))
                    {
                        sql = sql.Remove(sql.Length - 2, 1);
                    }
                }               
    
            }

            SortedList retTab = new SortedList();
            string parmName = DEFAULT_COLUMN_RESULT_SET_NAME;
            int inx = 0;
            
            // Drops the WHERE clause before the text goes to the parser.
            sql = stripOutTheWhereClause(sql); 

            // The loop below reads the returned list as alternating entries: a column name
            // followed by its data type.
            ArrayList resultSetList = parser.GetResultSetColumns(
                sql, 
                out status);
            IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType dType;
            // With no columns reported, a single placeholder INTEGER column is added, made
            // compatible with and promotable to every type.
            if (resultSetList.Count == 0)
            {
                resultSetList.Add(DEFAULT_COLUMN_RESULT_SET_NAME);
                dType =
                    db2vcmui.nongui.IBMDB2DataType.ClassFactory(
                     IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_INTEGER);
                dType.MakeTheDtypeCompatibleWithAll();
                dType.MakeTheDtypePromotableToAll();
                resultSetList.Add(dType);
            }

            int rtListCount = 0;
            int coloumCounter = 0;

            SortedList singleRow;
            while (rtListCount < resultSetList.Count)
            {
                coloumCounter++;
                singleRow = new SortedList();
                parmName =
                    (string)resultSetList[rtListCount++];
                dType =
                    resultSetList[rtListCount++]
                    as IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType;
                // Unnamed or "Expr"-prefixed columns are renamed by their 1-based position: for
                // ["ID", t1, "Expr1", t2], the rows become {0:"ID",1:t1} and {0:"c2",1:t2}.
                if (parmName == null ||
                    parmName.StartsWith("Expr"))
                {
                    parmName = "c" + coloumCounter;
                }

                singleRow.Add(0, parmName);
                singleRow.Add(1, dType);
                retTab.Add(inx++, singleRow);

                // A scalar result needs only the first column, so the table is returned after one
                // row.
                if (scalar)
                {
                    return retTab;
                }
            }

            return retTab;
        }

        //persist out in XML doc 
        public void Persist(
            XmlDocument masterDom, 
            XmlNode parent)
        {
            // Builds the same element structure as ToXML, but writes Name without
            // ParseUserIdentifier and ORDER with ToString instead of XmlConvert.
            XmlNode nonLocale = createAndAppendNode(masterDom, "SQL_STATEMENT", parent);
            XmlNode specialNode = createAndAppendNode(masterDom, "SQLNAME", nonLocale);
            specialNode.InnerText = Name;
            specialNode = createAndAppendNode(masterDom, "RETURNTYPE", nonLocale);
            specialNode.InnerText = SQLReturnType;
            specialNode = createAndAppendNode(masterDom, "SQL", nonLocale);
            specialNode.InnerText = m_SQLStatement;
            specialNode = createAndAppendNode(masterDom, "ORDER", nonLocale);
            specialNode.InnerText = this.SQLOrder.ToString();
        }

        //create and append a node to the XML doc 
        private XmlNode createAndAppendNode(XmlDocument doc, String nodeTagName, XmlNode nodeToAppend)
        {
            // With no parent node, the element is appended to the document element, which must
            // already exist.
            XmlNode node = doc.CreateNode(XmlNodeType.Element, nodeTagName, "");
            if (nodeToAppend == null)
            {
                doc.DocumentElement.AppendChild(node);
            }
            else
            {
                nodeToAppend.AppendChild(node);
            }
            return node;
        } // END createAndAppendNode...

    }
}
