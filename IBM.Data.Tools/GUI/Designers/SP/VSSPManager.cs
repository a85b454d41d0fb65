using System;
using System.Collections;
using System.Text;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcxml;



namespace IBM.Data.Tools.GUI.Designers.SP
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>                                   
    /// The is the main class for the object model used
    /// by the project/stored procedure VS.NET wizards.
    /// </summary>
    [GuidAttribute("4CA3DB2E-66F1-4b6c-A97B-A4A782324958")]
    public class VSSPManager
    {

        #region constants

        public static string DEFAULT_SP_NAME = "Procedure";
        public static string AS400_DEFAULT_SPEC_NAME = "SProc";
        private static int m_procNum=0;

        public static string SP_SQL_STATE_ERROR = "SQL STATE";
        public static string SP_SQL_CODE_ERROR = "SQL CODE";
        public static string SP_SQL_STATE_CODE_ERROR = CNLS.loadString("WIZ_SQL_STATE_ERR_HANDLING");
        public static string SP_SQL_EXCEPTION_ERROR = "SQL EXCEPTION";

        public static string MS_SQL_SERVER_VENDOR = "MSSQLServer";

        /// <summary>
        /// The array containing the error types.
        /// </summary>
        public static string[] SP_ERROR_TYPES = { SP_SQL_STATE_ERROR, SP_SQL_CODE_ERROR, SP_SQL_STATE_CODE_ERROR, SP_SQL_EXCEPTION_ERROR };


        public static int MAX_AS400_NAME_LENGTH = 10;
        public static int MAX_NAME_LENGTH = 18;
        public static int MAX_PROC_NAME_LENGTH = 128;


        private static int SimilarParamNameNumber = 0;

        #endregion constants

        #region enums
        public enum UDFOutPutType
        {
            NONE = 0,
            SCALAR, TABLE,
        }
        #endregion enums

        #region data members


        #region GUIHelpers


        public DB2SQLParserAnalyzer SQLParserAnalyzer;              // the DB2 SQL Parser analyzer properties
        public IBMVSScriptOptionsWidget ScriptOptionsWidget;
        public string m_projectSelectionPageXML=null;

        #endregion GUIHelpers


        #region properties

        protected SortedList m_parameters;                          // the parameters List
        protected SortedList m_SQLStatements;                       // the host and dynamic SQL statements List

        protected SortedList m_parametersByOrder = null;            // the parameters List sorted by thier order in the generated stored procedure
        protected SortedList m_SQLStatementsByOrder = null;         // the host and dynamic SQL statements List sorted by thier order in the generated stored procedure
                                                                    // USE THES LISTS ONLY WHEN GENERATING XML OR CODE. ALWAYS CALL preProcessData() directly before 
                                                                    // using the SortedLists

        private string m_SPName;                                    // the stored procedure name
        protected string m_specificName;                            // the specific name of the stored procedure
        protected string m_comment;                                 // the stored procedure comment
        protected string m_schemaName;                              // the current Schema

        private string m_errors;                                    // the errors

        protected bool m_generateGrantPermissionStmnt = true;       // true if we want to generate the grant permission on the generated create stored procedure code or not
        protected bool m_generateDropStmnt = true;                  // true if we want to generate the drop statement or not

        private string m_variableDeclFile;                          // the generated code variable decl
        private string m_exceptionHandlerFile;                      // the generated code exception handler decl
        private string m_headerFile;                                // the generated code header
        private string m_preReturnFile;                             // the generated code pre-return

        private string m_sqlDDLScriptHeaderFile;                    // the generated code SQL DDL header statement
        private string m_sqlDDLScriptTrailerFile;                   // the generated code SQL DDL trailer statement

        private int m_numReturnedCursors;                           // number of returned cursors (only used in the generateCreateScriptCode method)

        protected bool m_os390 = false;                             // true if the target code should run on OS390 platform
        protected bool m_as400 = false;                             // true if the target code should run on AS400 platform
        protected bool m_luw = false;                               // true if the target code should run on LUW platform
        protected bool m_IDS = false;                               // true if the target code should run on Informix IDS platform

        protected string m_xmlFileName;
        protected string m_codeFileName;

        #region database

        protected VSSPMetaDataParser m_dbParser;                    // the meta data parser
        protected string m_connXML;                                 // the conn XML

        #endregion database

        internal IBM.Data.Tools.db2vcmui.gui.OS390Form m_os390Form;	// a reference to the Form for OS390 platform runtime options
        internal VSSPCodeGenManager m_codeGenLayer;                 // the code gen manager

        private OS390Settings m_OS390Settings;                      // the OS390 runtime options

        #endregion properties

        #endregion data members

        #region constructors

        public VSSPManager()
        {
            initSPManager(null, null, null, null, null);
        }

        public VSSPManager(string connXML, string platform, string xmlFileName, string codeFileName)
        {
            initSPManager(connXML, xmlFileName, codeFileName, platform, null);
        }

        public VSSPManager(string connXML, string xmlFileName, string codeFileName)
        {
            initSPManager(connXML, xmlFileName, codeFileName, null, null);
        }

        public VSSPManager(string connXML, string platform, string xmlFileName, string codeFileName, string dbVendor)
        {
            initSPManager(connXML, xmlFileName, codeFileName, platform, dbVendor);
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// if by mistake you give a bogus XML, you can reset the connection with this method.
        /// </summary>
        /// <param name="xml"></param>
        public void SetConnXML(string xml)
        {
            m_connXML = xml;
        }


        /// <summary>
        /// Sets/gets the huge XML that described an array of pages used by the first page
        /// of the SP manager wizard page: the project setting page
        /// </summary>
        public string ProjectSelectionDescXML
        {
            get { return m_projectSelectionPageXML; }
            set { m_projectSelectionPageXML = value; }
        }

        private void initSPManager(string connXML, string xmlFileName, string codeFileName, string platform, string dbVendor)
        {
            m_connXML = connXML;

            // The static name counters for parameters and statements are reset, so every new
            // manager starts numbering generated names again, which also affects other live
            // managers.
            IBMSPParamObject.InitializeNameIDNumber();
            IBMSPSQLStmntObject.InitializeNameIDNumber();

            m_parameters = new SortedList();
            m_SQLStatements = new SortedList();

            m_xmlFileName = xmlFileName;
            OutPutFileName = codeFileName;

            GenerateGrantPermissionStmnt = true;
            GenerateDropStmnt = true;
            // Error handling defaults to SQL CODE until the wizard or loaded XML changes it.
            ErrorsType = SP_SQL_CODE_ERROR;
            OS390SetUpObject = null;

            m_numReturnedCursors = 0;

            // parse the XML and build the DB2 object model
            m_dbParser = new VSSPMetaDataParser(connXML);

            // A vendor string other than the SQL Server constant, including one differing only in
            // case, selects DB2; with null the parser's own vendor stays.
            if (dbVendor != null)
            {
                if (dbVendor.Equals(MS_SQL_SERVER_VENDOR))
                    m_dbParser.DBVendor = IBMSPMetaDataParser.DBVENDOR.MS_SQL_SERVER;
                else
                    m_dbParser.DBVendor = IBMSPMetaDataParser.DBVENDOR.IBM_DB2;
            }

            if (platform != null)
            {
                // Matching ignores case and surrounding spaces; any unrecognized platform name,
                // including an empty one, falls through to IDS.
                if (platform.Trim().ToUpperInvariant().Equals("OS390"))
                    OS390 = true;
                else if (platform.Trim().ToUpperInvariant().Equals("AS400"))
                    AS400 = true;
                else if (platform.Trim().ToUpperInvariant().Equals("LUW"))
                    LUW = true;
                else
                    IDS = true;
            }
            else
            {
                OS390 = m_dbParser.OS390;
                AS400 = m_dbParser.AS400;
                LUW = m_dbParser.LUW;
                // When the connection data names no known platform, Informix IDS is assumed.
                if(!OS390 && !AS400 && !LUW)
                    IDS = true;
                else
                    IDS = false;
            }

            // OS390 gui stuf
            if (OS390)
            {
                m_os390Form = new IBM.Data.Tools.db2vcmui.gui.OS390Form();
                m_os390Form.ConnXML = m_connXML;
                m_os390Form.OnClickCancelButton += new EventHandler(m_OS390Form_OnClickCancelButton);
                OS390SetUpObject = m_os390Form.OS390NonGuiSettingObject;
            }

            // get a default SP name
            m_SPName = GetAName();

            // initialize the code gen manager
            m_codeGenLayer = new VSSPCodeGenManager();
            // The code generator builds parameters through this factory so that subclasses
            // overriding CreateAParameter supply their own parameter type.
            m_codeGenLayer.ParameterInstanceFactory += new VSSPCodeGenManager.ParamClassFactory(CreateAParameter);
        }

        /// <summary>
        /// Gets the os390 set up object from the OS390 Runtime Options GUI form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_OS390Form_OnClickCancelButton(object sender, EventArgs e)
        {
            IBMVSNetEventArgs arg = (IBMVSNetEventArgs)e;
            // Cancelling the form puts back the settings object it carries in its event data, so
            // that object replaces the one held here.
            OS390SetUpObject = (OS390Settings)arg.EventDataObject;
        }


        /// <summary>
        /// Shows the OS390 Runtime Options GUI form.
        /// </summary>
        internal void ShowOS390Form()
        {
            m_os390Form.ShowDialog();
        }


        /// <summary>
        /// Returns a reference to the DB2 Meta Data Parser that parsed the passed in XML
        /// </summary>
        public virtual VSSPMetaDataParser MetaDataparser
        {
            get { return m_dbParser; }
        }

        /// <summary>
        /// Gets/Sets the OS390 SetUp Object
        /// </summary>
        public OS390Settings OS390SetUpObject
        {
            get { return m_OS390Settings; }
            set { m_OS390Settings = value; }
        }


        public virtual SortedList ReorganizeTheColumnListBasedOnParamOrder()
        { 
            return new SortedList();
        }



        public virtual SortedList UDFReturnedColumsList
        {
            get { return null; }
            set { ;}
        }

        /// <summary>
        /// Gets/Sets the ParametersList data field
        /// </summary>
        public SortedList ParametersList
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        /// <summary>
        /// Returns the current schema name
        /// </summary>
        public string ModelSchemaName
        {
            get
            {
                string defaultowner = null;
                // if the user settings have a default owner, return it
                if (UserSettingsUtil.getDefaultOwner(out defaultowner))
                {
                    return defaultowner;
                }

                return Utilities.FormatUserIdentifier(m_dbParser.ModelSchemaName);
            }
        }


        /// <summary>
        /// Gets/Sets the SQLStatementsList data field
        /// </summary>
        public SortedList SQLStatementsList
        {
            get { return m_SQLStatements; }
            set { m_SQLStatements = value; }
        }

        /// <summary>
        /// Gets/Sets the OS390 flag
        /// </summary>
        public virtual bool OS390
        {
            get { return m_os390; }
            // Setting OS390 clears AS400 but not LUW or IDS, so flags set one after another can
            // leave more than one true.
            set
            {
                m_os390 = value;
                if (value)
                {
                    m_as400 = false;
                    IBMSPSQLStmntObject.SetTheDefaultSPSQLStatement(DbPlatformName.OS390);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the LUW flag
        /// </summary>
        public virtual bool LUW
        {
            get { return m_luw; }
            set
            {
                // Unlike the other setters, LUW clears no other platform flag.
                m_luw = value;
                if (value)
                    IBMSPSQLStmntObject.SetTheDefaultSPSQLStatement(DbPlatformName.LUW);
            }
        }


        /// <summary>
        /// Gets/Sets the AS400 flag
        /// </summary>
        public virtual bool AS400
        {
            get { return m_as400; }
            set
            {
                // Setting AS400 clears OS390; the default statement template is switched for every
                // statement object, since the setter is static.
                m_as400 = value;
                if (value)
                {
                    m_os390 = false;
                    IBMSPSQLStmntObject.SetTheDefaultSPSQLStatement(DbPlatformName.AS400);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the IDS flag
        /// </summary>
        public virtual bool IDS
        {
            get { return m_IDS; }
            set
            {
                // IDS clears all three other flags but sets no default statement, so the previous
                // default stays.
                m_IDS = value;
                // Informix IDS platform has no default management
                if (value)
                {
                    m_as400 = false;
                    m_os390 = false;
                    m_luw = false;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the stored procedure name
        /// </summary>
        public string SPName
        {
            get { return m_SPName; }
            // Names pass through FormatUserIdentifier on the way in and ParseUserIdentifier when
            // written to XML.
            set { m_SPName = Utilities.FormatUserIdentifier(value); }
        }

        /// <summary>
        /// Gets/Sets the class field SpecificName.
        /// </summary>
        public string SpecificName
        {
            get { return m_specificName; }
            set { m_specificName = Utilities.FormatUserIdentifier(value); }
        }

        /// <summary>
        /// Gets/Sets the class field Comment.
        /// </summary>
        public string Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }

        /// <summary>
        /// Gets/Sets the class field OutPutFileName.
        /// </summary>
        public string OutPutFileName
        {
            get { return m_codeFileName; }
            set
            {
                // trim input, no spaces allowed
                if (value != null)
                {
                    // Only leading and trailing spaces are trimmed; spaces inside the name stay.
                    m_codeFileName = value.Trim();
                }
                else
                    m_codeFileName = value;
            }
        }

        /// <summary>
        /// Gets/Sets the class field NumColumns.
        /// Derived class should override this method.
        /// </summary>
        public virtual int NumColumns
        {
            get { return 0; }
            set {; }
        }

        /// <summary>
        /// Gets/Sets the class field SchemaName.
        /// </summary>
        public string SchemaName
        {
            get { return m_schemaName; }
            set { m_schemaName = Utilities.FormatUserIdentifier(value); }
        }

        /// <summary>
        /// Gets/Sets the class field ErrosType
        /// </summary>
        public string ErrorsType
        {
            get { return m_errors; }
            set { m_errors = value; }
        }

        /// <summary>
        /// Gets/Sets true if the user want to generate the grant stmnt, false otherwise.
        /// The default is true.
        /// </summary>
        public bool GenerateGrantPermissionStmnt
        {
            get { return m_generateGrantPermissionStmnt; }
            set { m_generateGrantPermissionStmnt = value; }
        }

        /// <summary>
        /// Gets/Sets true if the user want to generate the drop stmnt, false otherwise.
        /// The default is true.
        /// </summary>
        public bool GenerateDropStmnt
        {
            get { return m_generateDropStmnt; }
            set { m_generateDropStmnt = value; }
        }

        /// <summary>
        /// Gets/Sets the code variable decl file
        /// </summary>
        public string VariableDeclFragFile
        {
            get { return m_variableDeclFile; }
            set { m_variableDeclFile = value; }
        }


        /// <summary>
        /// Gets/Sets the exception handler file
        /// </summary>
        public string ExceptionHandlerFile
        {
            get { return m_exceptionHandlerFile; }
            set { m_exceptionHandlerFile = value; }
        }

        /// <summary>
        /// Gets/Sets the code generated header
        /// </summary>
        public string HeaderFragFile
        {
            get { return m_headerFile; }
            set { m_headerFile = value; }
        }
 
        /// <summary>
        /// Gets/Sets the code generated pre-return
        /// </summary>
        public string PreReturnFragFile
        {
            get { return m_preReturnFile; }
            set { m_preReturnFile = value; }
        }

        #region ddl script headers

        /// <summary>
        /// Gets/Sets the SQLDDLScriptHeader Option
        /// </summary>
        public string DDLSCriptHeader
        {
            get { return m_sqlDDLScriptHeaderFile; }
            set { m_sqlDDLScriptHeaderFile = value; }
        }

        /// <summary>
        /// Gets/Sets the SQLDDLScriptTrailer Option
        /// </summary>
        public string DDLSCriptTrailer
        {
            get { return m_sqlDDLScriptTrailerFile; }
            set { m_sqlDDLScriptTrailerFile = value; }
        }
        #endregion


        /// <summary>
        /// Restore the SP name back because the user cancelled the last run.
        /// </summary>
        public virtual void RestoreNameIDNumbers()
        {
            // This only undoes the increment made by GetAName; calling it without a matching
            // GetAName makes the next default name repeat or go down.
            m_procNum--;
        }

        /// <summary>
        /// Returns a default name.
        /// </summary>
        /// <returns>string</returns>
        public virtual string GetAName()
        {
            // increment the counter
            m_procNum++;
            string name;

            // Assign the default name
            name = DEFAULT_SP_NAME;
            // The counter is static and shared by all managers, e.g. the third name taken in the
            // process is PROCEDURE3, or SPROC3 on AS400.
            if (AS400)
            {
                name = AS400_DEFAULT_SPEC_NAME;
            }

            // Concatenate the number
            name += m_procNum;
            // The name is upper-cased last, so the prefix's case does not matter.
            return name.ToUpperInvariant();
        }

        /// <summary>
        /// This method ask the sql parser to get all the variable names in the current sql statment
        /// and insert them in the param list if they are not already defined by the user explicitly.
        /// </summary>
        public SortedList GetTheSQLStatementsParameters(DB2SQLParserAnalyzer sqA, out string totalErrors)
        {
            // set the cursor to wait mode
            totalErrors = null;
            Cursor crec = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            string paramName;
            string key;

            SortedList outputSortedList = new SortedList();

            IEnumerator sqlIter = m_SQLStatements.Keys.GetEnumerator();
            while (sqlIter.MoveNext())
            {
                key = (string)sqlIter.Current;
                // the statements are IBMSPSQLStmntObject objects
                IBMSPSQLStmntObject statement = (IBMSPSQLStmntObject)m_SQLStatements[key];
                // Only statements whose text changed since the last successful parse are
                // re-parsed; clean statements keep their existing parameter origins.
                if (statement.SQLTextDirty == false)
                    continue;
                // Parameter names after a colon are upper-cased before parsing so they match the
                // upper-case keys used in the parameter lists and by later colon-prefixed renames.
                statement.SQLStatement = Utilities.UpperCaseTheParametersWithColon(statement.SQLStatement);

                // basically before parsing the new sql statement, reset the origin's value.
                ParamSQLOriginRemoval(key);
                string errors = null;
                ArrayList array = statement.GetTheParameters(sqA, out errors);

                // String concatenation treats a null on either side as empty, so totalErrors stays
                // null only if every parsed statement reported null errors.
                totalErrors += errors;
                // if no errors
                if (array != null)
                {

                    if (array.Count != 0)
                    {
                        IBMSPParamObject paramObj = null;
                        int paramNumber = 0;
                        foreach (DB2Param dippd in array)
                        {
                            paramNumber++;
                            // make the generated parameter name unique
                            if (dippd.NoNameChangedAllowed == false)
                            {
                                // Generated names get a per-statement position suffix, e.g. the
                                // third parameter named X becomes X_P3; names marked
                                // NoNameChangedAllowed keep their text so they can match existing
                                // user parameters.
                                dippd.paramName += "_P" + paramNumber.ToString();
                            }

                            paramName = dippd.paramName.Trim();

                            // see if the list contains a parameter with this name
                            if (!outputSortedList.Contains(paramName))
                            {
                                // see if this name exists in the current set of parameters
                                if (m_parameters.Contains(paramName))
                                {
                                    // The name already exist. Now check if it is a user defined param 
                                    // or it is a dynamic param. In dynamic case it means the SP writer
                                    // define the same dynamic parameter over and over with the same name.
                                    // If the dynamic parameter is being defined twice by one sql statement
                                    // then we must reject the second one and change its name.

                                    // check if this param is a dynamic, other they are user defined param
                                    if (dippd.NoNameChangedAllowed == false)
                                    {
                                        // we have a duplicate dynamic parameter in the sql statement. We must change
                                        // the name of the dup parameter in the new parameter list.
                                        SimilarParamNameNumber++;
                                        // The counter is static and never reset here, so suffixes
                                        // keep growing across statements and across manager
                                        // instances, e.g. a clash on X_P1 gives X_P11, then the
                                        // next clash anywhere gives a name ending in 2.
                                        paramName = paramName.Trim() + SimilarParamNameNumber;
                                        paramObj = CreateAParameter(paramName, key);
                                        paramObj.m_db2Type = dippd.m_db2Type;
                                    }
                                    else	// user define parameters
                                    {
                                        // For a non-renamable name the existing user parameter
                                        // object is reused rather than copied, so the same
                                        // instance lands in both m_parameters and the returned
                                        // list.
                                        paramObj = (IBMSPParamObject)m_parameters[paramName];
                                        // add the sql statement that uses this existing parameter holder
                                        if (!paramObj.Origin.Contains(key))
                                            paramObj.Origin.Add(key, dippd);
                                    }
                                }
                                else
                                {
                                    // Add it with the sql origin - that is the part of the output parameters list
                                    // for this  sql statement

                                    // make a copy of this variable since it represents output parameters
                                    // from the current select new. All the GUI components share THE same
                                    // pointers. When we modify the values of the ToString, it will be modified 
                                    // right away in all the other parameter places. 
                                    paramObj = CreateAParameter(paramName, key);
                                    paramObj.m_db2Type = dippd.m_db2Type;
                                }
                                // The returned list holds only names found in dirty statements;
                                // the caller decides how to merge it into m_parameters, which this
                                // method never changes.
                                outputSortedList.Add(paramName, paramObj);
                            }
                            // there is one parameter with this name in the list
                            else
                            {
                                // if the name is a system name, we need to rename it plus add it to the parameters list
                                if (dippd.NoNameChangedAllowed == false)
                                {
                                    // we could have a duplicate dynamic param rename it
                                    SimilarParamNameNumber++;
                                    paramName = paramName.Trim() + SimilarParamNameNumber;
                                    paramObj = CreateAParameter(paramName, key);
                                    paramObj.m_db2Type = dippd.m_db2Type;
                                    outputSortedList.Add(paramName, paramObj);
                                }
                                else
                                {
                                    // add the sql statement that uses this same output parameter holder name
                                    paramObj = (IBMSPParamObject)outputSortedList[paramName.Trim()];
                                    // add the sql statement that uses this existing parameter holder
                                    if (!paramObj.Origin.Contains(key))
                                        paramObj.Origin.Add(key, paramObj);
                                }
                            }
                        }	// end foreach
                    }	// end > 0

                }	// no errors
            }	// end while

            // set the dirty flag according to sql stmnt errors
            SetTheSQLStmntDirtyFlag(totalErrors, null);

            // The cursor is restored only on normal return; an exception thrown while parsing
            // leaves the wait cursor showing.
            Cursor.Current = crec;
            return outputSortedList;
        }

        /// <summary>
        /// set the dirty flag according to sql stmnt errors
        /// </summary>
        /// <param name="error"></param>
        protected virtual void SetTheSQLStmntDirtyFlag(string error, IBMSPSQLStmntObject sqlStmnt)
        {
            string key;
            IEnumerator sqlIter = m_SQLStatements.Keys.GetEnumerator();
            while (sqlIter.MoveNext())
            {
                key = (string)sqlIter.Current;
                // the statements are IBMSPSQLStmntObject objects
                sqlStmnt = (IBMSPSQLStmntObject)m_SQLStatements[key];
                // Whitespace-only error text counts as no error. The sqlStmnt argument is
                // overwritten on each pass and its incoming value is never used.
                if (error != null && error.Trim().Length != 0)
                    sqlStmnt.SQLTextDirty = true;
                else
                    sqlStmnt.SQLTextDirty = false;
            }
        }

        public void ParamSQLOriginRemoval(string sqlName)
        {
            _removeAndReplaceParamSQLOrigin(sqlName, null);
        }

        private void _removeAndReplaceParamSQLOrigin(string sqlName, string replacedKeyValue)
        {
            // The caller's statement key is removed from every parameter's Origin; with a
            // replacement key it is re-added under the new key, keeping the link after a statement
            // rename.
            if (m_parameters.Count == 0)
                return;

            string key;
            IEnumerator paramsIter = m_parameters.Keys.GetEnumerator();
            while (paramsIter.MoveNext())
            {
                key = (string)paramsIter.Current;
                IBMSPParamObject param = (IBMSPParamObject)m_parameters[key];
                if (param.Origin != null && param.Origin.Count != 0 && param.Origin.Contains(sqlName))
                {
                    param.Origin.Remove(sqlName);
                    if (replacedKeyValue != null)
                        param.Origin.Add(replacedKeyValue, param);
                }
            }
        }




        public int DBVersionNumber
        {
            get { return m_dbParser.DBVersionNumber; }
        }


       public virtual Enum OutPutTypeXML
        {
             get {return UDFOutPutType.NONE;}

        }

        public virtual string OutPutType
        {
            get { return null; }
            set { ;}
        }


        /// <summary>
        /// get/set the internal maximum name length
        /// </summary>
        public int MaxGeneralNameLength
        {
            // This returns the procedure limit of 128, not MAX_NAME_LENGTH.
            get { return MAX_PROC_NAME_LENGTH; }
        }

        /// <summary>
        /// get/set the internal maximum name length
        /// </summary>
        public int MaxProcNameLength
        {
            get { return MAX_PROC_NAME_LENGTH; }
        }

        #region helper methods

        public void UpdateSQLReferencedParamName(IBMSPParamObject param, string newName)
        {
            // Parameters with no recorded origin are left alone, so SQL text referencing them is
            // not rewritten.
            if (param.Origin == null || param.Origin.Count == 0 || m_SQLStatements.Count == 0)
                return;

            string key;
            string oldName = param.paramName;
            IBMSPSQLStmntObject sqlStmnt;
            IEnumerator sqlIter = param.Origin.Keys.GetEnumerator();

            // name replacement means, all params in all SQL statements that have 
            // the old same name, must be changed
            while ( sqlIter.MoveNext())
            {
                key = (string)sqlIter.Current;
                sqlStmnt = (IBMSPSQLStmntObject)m_SQLStatements[key];
                
                // This is a plain text replace, not a token match: renaming A to B also turns
                // ":AB" into ":BB". It must run before the parameter's own name changes, because
                // oldName is read from the parameter. A key missing from m_SQLStatements throws a
                // NullReferenceException.
                sqlStmnt.SQLStatement = sqlStmnt.SQLStatement.Replace(":" + oldName, ":" + newName);
            }
        }

         public void UpdateTheParamsSQLOrigin(string oldName, string newName)
        {
            _removeAndReplaceParamSQLOrigin(oldName, newName);
        }

        #endregion helper methods

        #endregion methods

        #region xml Methods

        /// <summary>
        /// Method for calling the real toXML method.  This method is added primarily
        /// for VB3 support.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _XMLtoString(true);
        }

        /// <summary>
        ///  Method for calling the real toXML method.  This method is added primarily
        ///  for VB3 support.  This method formats the resulting XML.
        /// </summary>
        /// <returns>a string with the XML</returns>
        public string ToXML(bool format)
        {
            return _XMLtoString(format);
        }
        /// <summary>
        /// for legacy: just for conversion purposes.
        /// </summary>
        /// <returns></returns>
        public virtual string GetXML()
        {
            return _XMLtoString(true);
        }

        /// <summary>
        /// Pre-process the data before generating the XML or code.
        /// </summary>
        protected internal void preProcessData()
        {
            string name;
            IBMSPParamObject param;
            IBMSPSQLStmntObject sqlStatement;

            SortedList temp = new SortedList();
            SortedList temp2 = new SortedList();

            // The count is rebuilt from zero on every pass, so NumResultSets is only current right
            // after this method runs.
            m_numReturnedCursors = 0;

            // rearrange params list by code positions
            int paramPosition;
            IEnumerator iter = m_parameters.Keys.GetEnumerator();
            while (iter.MoveNext())
            {
                name = (string)iter.Current;
                param = (IBMSPParamObject)m_parameters[name];
                // paramOrderPosition is 1-based and becomes a 0-based key, e.g. position 1 gives
                // key 0. Two parameters with the same position make SortedList.Add throw
                // ArgumentException.
                paramPosition = param.paramOrderPosition - 1;
                temp2.Add(paramPosition, param);
            }
            m_parametersByOrder = temp2;

            // rearrange sql statements by code positions
            int position;
            string sqlStmnt;
            iter = m_SQLStatements.Keys.GetEnumerator();
            while (iter.MoveNext())
            {
                name = (string)iter.Current;
                sqlStatement = (IBMSPSQLStmntObject)m_SQLStatements[name];
                // SQLOrder is 1-based as well, and duplicate orders throw for the same reason.
                position = sqlStatement.SQLOrder - 1;
                temp.Add(position, sqlStatement);

                // get the sql statement and try to get the type right
                sqlStmnt = sqlStatement.SQLStatement;
                if (sqlStmnt != null)
                {
                    sqlStmnt = sqlStmnt.Trim();
                    // Statement text is trimmed in place as a side effect, so the saved XML and
                    // generated code never carry surrounding whitespace.
                    if (sqlStmnt.Length != 0)
                    {
                        sqlStatement.SQLStatement = sqlStmnt;
                        // A statement counts as a returned cursor only if its trimmed text starts
                        // with SELECT and its return type is not the localized "none" text. A WITH
                        // query or a parenthesized SELECT is not counted. The result feeds
                        // RESULT_SETS and the code generator.
                        if (sqlStmnt.ToUpperInvariant().StartsWith("SELECT") &&
                            !sqlStatement.SQLReturnType.Equals(CNLS.loadString("SP_SQL_RETURN_NONE")))
                        {
                            m_numReturnedCursors++;
                        }
                    }
                }
            }
            m_SQLStatementsByOrder = temp;
        }

        /// <summary>
        /// This function gets the XML from the soterd procedure class
        /// </summary>
        /// <param name="format">true to format</param>
        /// <returns></returns>
        private string _XMLtoString(bool format)
        {
            StringBuilder builder = new StringBuilder();
            StringWriter stringWriter = new StringWriter(builder);
            XmlTextWriter textWriter = new XmlTextWriter(stringWriter);
            _toXML(textWriter, format);
            return builder.ToString();
        }

        /// <summary>
        /// An internal method for writting out the XML with/without indenting
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="format"></param>
        private void _toXML(XmlTextWriter writer, bool format)
        {
            // This must run first: the ordered lists and the result-set count written below are
            // only rebuilt here.
            preProcessData();
 
            if (format)
                writer.Formatting = Formatting.Indented;

            // add stored xml -root node
            WriteOutManagerXMLMetaData(writer);
            // COLUMNS is written in paramOrderPosition order, not name order, so reading the XML
            // back keeps the procedure's signature order.
            writer.WriteStartElement("COLUMNS");

            #region columns xml generation

            int key;

            IEnumerator iter = m_parametersByOrder.Keys.GetEnumerator();
            while (iter.MoveNext())
            {
                key = (int)iter.Current;
                IBMSPParamObject param = (IBMSPParamObject) m_parametersByOrder[key];
                param.ToXML(writer);
            }
            writer.WriteEndElement();

            #endregion columns xml generation

            writer.WriteStartElement("SQL_STATEMENTS");

            #region sql statements xml generation

            // sorted them by order
            iter = m_SQLStatementsByOrder.Keys.GetEnumerator();
            while (iter.MoveNext())
            {
                key = (int)iter.Current;
                IBMSPSQLStmntObject sqlStmnt = (IBMSPSQLStmntObject) m_SQLStatementsByOrder[key];
                sqlStmnt.ToXML(writer);
            }
            writer.WriteEndElement();

            #endregion sql statements xml generation

            // serialize the OS390 options.
            if (m_OS390Settings != null)
                m_OS390Settings.ToXML(writer, true);


            // Closing the writer also closes the StringWriter; the StringBuilder stays readable,
            // so _XMLtoString can still return its text.
            writer.Close();
        }

        protected virtual void WriteOutManagerXMLMetaData(XmlTextWriter writer)
        {
            writer.WriteStartElement("SP_IDENTIFICATION");
            writer.WriteElementString("PROCNAME", Utilities.ParseUserIdentifier(SPName));
            writer.WriteElementString("PROCSCHEMA", Utilities.ParseUserIdentifier(SchemaName));
            writer.WriteElementString("COMMENT", Comment);
            writer.WriteElementString("SPECIFICNAME", Utilities.ParseUserIdentifier(SpecificName));
            writer.WriteEndElement();
            // SOURCE, RESULT_SETS and the rest are written after SP_IDENTIFICATION closes, so they
            // are siblings of it under whatever element is open.
            writer.WriteElementString("SOURCE", OutPutFileName);
            // This reads the count from the last preProcessData call, which _toXML makes just
            // before.
            writer.WriteElementString("RESULT_SETS", NumResultSets.ToString());
            // PARM_COUNT counts m_parameters, which has the same entries as m_parametersByOrder
            // unless positions collide, in which case preprocessing throws first.
            writer.WriteElementString("PARM_COUNT", XmlConvert.ToString(m_parameters.Count));
            writer.WriteElementString("LANGUAGE", "SQL");
            writer.WriteElementString("PARM_STYLE", "GNRLNULL");
            writer.WriteStartElement("SP_CODE_OPTIONS");

            // code options
            writer.WriteStartElement("FRAGMENTED_CODE_OPTIONS");
            writer.WriteElementString("HEADER_FRAG_FILE", HeaderFragFile);
            writer.WriteElementString("VAR_DEL_FRAG_FILE", VariableDeclFragFile);
            writer.WriteElementString("EXCEPTION_FRAG_FILE", ExceptionHandlerFile);
            writer.WriteElementString("PRE_RETURN_FRAG_FILE", PreReturnFragFile);
            writer.WriteElementString("ERROR_TYPE", ErrorsType);
            writer.WriteEndElement(); // end of fragmented code options

            // Script options are written only when a widget is attached, so XML saved without one
            // has no script option elements.
            if (ScriptOptionsWidget != null)
                ScriptOptionsWidget.WriteXML(writer);

            writer.WriteEndElement();   // end of SP_CODE_OPTIONS
        }

        #endregion xml Methods 

        #region parameters

        /// <summary>
        /// Get the number of result sets
        /// </summary>
        /// <returns></returns>
        public int NumResultSets
        {
            get { return m_numReturnedCursors; }
        }


        /// <summary>
        /// Make a Parameter Object from the xml node
        /// </summary>
        /// <returns></returns>
        public virtual IBMSPParamObject CreateAParameter(XmlNode XMLParam)
        {
            return new IBMSPParamObject(XMLParam);
        }

        /// <summary>
        /// Make a Parameter Object from the given info
        /// </summary>
        /// <returns></returns>
        public virtual IBMSPParamObject CreateAParameter(string name, string origin)
        {
            return new IBMSPParamObject(name, origin);
        }

        #endregion parameters

        #region SQL Statements
        /// <summary>
        /// Make a SQL Statement Object from the given info
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public virtual IBMSPSQLStmntObject CreateASQLStatement(string name)
        {
            IBMSPSQLStmntObject statement = new IBMSPSQLStmntObject();
            // New statements take the manager's current AS400 flag; later platform changes do not
            // update existing statements.
            statement.AS400 = AS400;

            // A null name leaves the statement's own default name.
            if (name != null)
                statement.Name = Utilities.FormatUserIdentifier(name);

            return statement;
        }


        /// <summary>
        /// Make a SQL Statement Object from the xml node
        /// </summary>
        /// <returns></returns>
        /// 
        public virtual IBMSPSQLStmntObject CreateASQLStatement(XmlNode XMLSql)
        {
            IBMSPSQLStmntObject statement = new IBMSPSQLStmntObject(XMLSql);
            statement.AS400 = AS400;
            return statement;
        }
        #endregion SQL Statements

        #region code generation

        public string GetCode()
        {
            return GetCode(false);
        }

        /// <summary>
        /// Returns a string with the generated code
        /// </summary>
        /// <returns>string</returns>
        public virtual string GetCode(bool writeToTheFile)
        {
            // GetCode must rebuild the ordered lists itself, because InitForCodeGeneration passes
            // them as they stand; writeToTheFile is ignored here.
            preProcessData();
            return generateCreateScriptCode();
        }


        /// <summary>
        /// initialize 
        /// </summary>
        internal void InitForCodeGeneration()
        {
            m_codeGenLayer.Init(SPName, SpecificName, SchemaName, m_parametersByOrder, m_SQLStatementsByOrder, Comment,
                    ErrorsType, VariableDeclFragFile, ExceptionHandlerFile, HeaderFragFile, PreReturnFragFile,
                    NumResultSets, OS390SetUpObject, DDLSCriptHeader, DDLSCriptTrailer, AS400);
        }

        /// <summary>
        /// Generates the create script statement for this stored procedure
        /// </summary>
        /// <returns> the generated stmnt</returns>
        internal string generateCreateScriptCode()
        {
            string proc;
            // The code generator is re-initialized on every call from the ordered lists, so
            // preProcessData must have run just before.
            InitForCodeGeneration();

            // generate a separator if the code contains more than one statement such as: Drop, Create and grant
            m_codeGenLayer.GenerateSeparatorStatement();

            m_codeGenLayer.GenerateSQLDDLHeader();

            // The parts are emitted in this order: header, drop, create, grant, trailer. The drop
            // has to come before the create so the script can be re-run on an existing procedure.
            if (GenerateDropStmnt)
                generateTheDropStatement(true);

            // generate create statement
            generateTheCreateBodyStatement();

            // generate grant permission
            if (GenerateGrantPermissionStmnt)
                generateTheGrantStatement(true);

            m_codeGenLayer.GenerateSQLDDLTrailer();

            proc = m_codeGenLayer.SPGeneratedCode;
            return proc;
        }

        /// <summary>
        ///  generate the DROP statement
        /// </summary>
        /// <returns></returns>
        internal string generateTheDropStatement(bool genStmntSep)
        {
            return m_codeGenLayer.GenerateDropProcStatement(genStmntSep);
        }


        /// <summary>
        ///  generate the GRANT statement
        /// </summary>
        /// <returns></returns>
        internal string generateTheGrantStatement(bool genStmntSep)
        {
            // The grant is produced only for OS390 or when the reported database version is 8;
            // otherwise nothing is generated and null is returned even if the grant option is on.
            if (OS390 || DBVersionNumber == 8)
                return m_codeGenLayer.GenGrantPermissionStatement(genStmntSep);

            return null;
        }

        /// <summary>
        /// Generate the create body statement
        /// </summary>
        /// <returns></returns>
        internal string generateTheCreateBodyStatement()
        {
            // Concatenating onto null gives the plain string, so the first append needs no special
            // case.
            string proc = null;

            proc += m_codeGenLayer.GenerateProcHeader();

            // Output the BEGIN Statement.
            proc += m_codeGenLayer.GenerateTheBeginLabel();

            // Output the Variable decls
            proc += m_codeGenLayer.GenerateTheVariableDecl();

            // Decl the Cursor
            proc += m_codeGenLayer.GenerateTheCursorDecl();

            // Generate the exception handler
            proc += m_codeGenLayer.GenerateTheErrorHandlerDecl();

            // Generate the meat of the stored procedure
            proc += m_codeGenLayer.GenerateTheProcBodyStatements();

            // Assigns the OUT param variables to do the OUT param pointers.
            proc += m_codeGenLayer.GenerateTheParamOutAssignments();

            // Generate the last End statement.
            proc += m_codeGenLayer.GenerateTheEndBeginLabel();

            // WLM ENV has  to be the last option if there
            proc += m_codeGenLayer.GeneateTheWLMEnvScriptOption();

            // Generate a comment to identify who generated this
            proc += m_codeGenLayer.GenerateTheCommentStatement();

            return proc;
        }

        /// <summary>
        /// Writes to the generated file.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        protected string WriteToTheOutputFile(string code)
        {
            try
            {
                return Utilities.WriteToTheFile(OutPutFileName, code);
            }
            catch (Exception e)
            {
                IBMVSNetEventArgs arg = new IBMVSNetEventArgs(null);
                arg.EventDataObject = FileIOErrorMessage + "\r\n" + e.Message;
                arg.StringData = CNLS.loadString("ERR_BAD_FILE_WRITE");
                HandleOnErrorEvent(this, arg);
                // Write failures are reported through OnErrorEvent and turned into a null return;
                // nothing is raised if no handler is attached.
                return null;
            }
        }

        protected virtual string FileIOErrorMessage
        {
            get {return CNLS.loadString("ERR_SP_CODE_WRITE_FILE");}
        }

        #endregion code generation

        #region Sql statements result Set types

        public virtual SortedList GetTheSQLStatementsResultSetDataTypes()
        {
            return null;
           
        }


        #endregion Sql statement result set types

        protected virtual void HandleOnErrorEvent(object sender, IBMVSNetEventArgs arg)
        {
            // With no subscriber, errors are silently dropped.
            if (OnErrorEvent != null)
            {
                OnErrorEvent(sender, arg);
            }
        }


        protected virtual IBMDB2DataType ResultSetTypeValidator(object sender, IBMVSNetEventArgs argg)
        {
            HandleOnErrorEvent(sender, argg);
            return null;
        }


        #region gui event handlers

        public event EventHandler OnErrorEvent;

        #endregion event handlers


        internal void SetOs390Data(XmlDocument doc)
        {
            // The path is relative to the document node, so it matches only a root element named
            // SP.
            XmlNode node = doc.SelectSingleNode("SP/SP_CODE_OPTIONS/OS390OPTIONS");

            if (node == null)
                return;

            // This method writes into an existing m_OS390Settings; it is set only when the OS390
            // form was created in initSPManager or assigned through OS390SetUpObject. If it was
            // never set, this throws a NullReferenceException.
            m_OS390Settings.OS390BindOptions	= Utilities.GetChildNodeToString(node, "BIND_OPTIONS");
            m_OS390Settings.OS390BuildOwner		= Utilities.GetChildNodeToString(node, "BUILD_OWNER");
            m_OS390Settings.OS390ColID			= Utilities.GetChildNodeToString(node, "COLLECTION_ID");
            m_OS390Settings.OS390CompileOptions = Utilities.GetChildNodeToString(node, "COMPILE_OPTIONS");
            m_OS390Settings.OS390ExternalName	= Utilities.GetChildNodeToString(node, "EXTERNAL_NAME");
            m_OS390Settings.OS390ExternalUtility= Utilities.GetChildNodeToString(node, "EXTERNAL_SECURITY");
            m_OS390Settings.OS390LinkOptions	= Utilities.GetChildNodeToString(node, "LINK_OPTIONS");
            m_OS390Settings.OS390PreCompileOptions = Utilities.GetChildNodeToString(node, "PRECOMPILE_OPTIONS");
            m_OS390Settings.OS390PreLinkOptions = Utilities.GetChildNodeToString(node, "PRELINK_OPTIONS");
            m_OS390Settings.OS390RunTimeOptions = Utilities.GetChildNodeToString(node, "RUNTIMEOPTIONS");
            m_OS390Settings.OS390BuildUtility	= Utilities.GetChildNodeToString(node, "SELECTED_BUILT_UTILITY");
            // Boolean.Parse accepts only "True" or "False", in any case and with surrounding
            // whitespace; anything else, or a null, throws.
            m_OS390Settings.OS390StayResident	= Boolean.Parse(Utilities.GetChildNodeToBool(node, "STAY_RESIDENT"));
            m_OS390Settings.OS390WLMEnv			= Utilities.GetChildNodeToString(node, "WLM_ENVIRONMENT");
        }
    }
}
