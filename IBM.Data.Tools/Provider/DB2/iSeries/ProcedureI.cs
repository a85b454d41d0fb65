using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Xml;

using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	public class ProcedureI : VSProcDB2
	{
        /// <summary>
        /// Index order matters: getModifiedSPOptions, isSPAlterOk, getAlterDDL and
        /// updateMessagePane all index this array and SUPPORTED_ALTER_OPTIONS in parallel, and some
        /// of them use literal indices (4, 13, 14).
        /// </summary>
        private static string[] SP_OPTIONS = new string[] {
            "PROCNAME",
            "SPECIFICNAME",
            "PROCSCHEMA",
            "DEFINER",
            "PARM_COUNT",
            "LANGUAGE",
            "RESULT_SETS",
            "PROGRAM_TYPE",
            "SPECIFICSCHEMA",
            "VERSION",
            "ROUTINE_MODIFIER",
            "LISTING_FILE_NAME",
            "REFERENCING",
            "COLUMNS",
            "SQLBody" };

        // 0 means can't alter else alter possible.
        private static bool[] SUPPORTED_ALTER_OPTIONS = new bool[] {
            false,      //  "PROCNAME",
            false,      //  "SPECIFICNAME",
            false,      //  "PROCSCHEMA",
            false,      //  "DEFINER",
            true,       //  "PARM_COUNT",
            false,      //  "LANGUAGE",
            true,       //  "RESULT_SETS",
            true,       //  "PROGRAM_TYPE",
            false,      //  "SPECIFICSCHEMA",
            false,      //  "VERSION",
            false,      //  "ROUTINE_MODIFIER",
            false,      //  "LISTING_FILE_NAME",
            false,      //  "REFERENCING",
            true,       //  "COLUMNS",
            false       //  "SQLBody"
        };
        private VSConnection vsConnection = null;
        public ProcedureI(VSConnection vsConnection) : base(vsConnection)
        {
            this.vsConnection = vsConnection;
            // Names and column names in the designer are limited to 128 characters.
            UIMaxLength = 128;
            UIColumnMaxLength = 128;
        }

        /// <summary>
        /// Is SpecificName feature allowed?
        /// </summary>
        /// <returns>true if specific name supported. false otherwise.</returns>
        public override bool SupportsSpecificName()
        {
            // Specific names are still written into the generated DDL, but this feature is not
            // offered.
            return false;
        }// supportsSpecificName

        /// <summary>
        /// Get the source code
        /// </summary>
        /// <param name="obj">Database object</param>
        /// <returns>The source code</returns>
        public override string GetSource(IProcedure obj)
        {
            if (obj == null)
            {
                throw new ArgumentException("GetSource");
            }
            return GetCreateDDL(obj);
        }
        //GetSource

        public override VSCommand GetDbObject()
        {
            String strFilter = null;
            if (Filter != null)                                     // 117336 
            {
                strFilter = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            }
            return getSQL(strFilter);
        } // GetDbObject, but with a filter
        /// <summary>
        /// Modifies the given DataTable to include context-specific columns.
        /// </summary>
        /// <param name="dt">The DataTable to modify.</param>
        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            // Generic-status
            base.customizeVSDataTable(ref dt);

            // Specific-status
            if (dt.Columns["FENCED"] == null)
            {
                dt.Columns.Add("FENCED");
                // Set the default value
                if (dt.Columns["FENCED"] != null)
                {
                    // Only a column added here gets its default. A column already supplied by the
                    // base keeps its own values.
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["FENCED"] = "";
                    }
                }
            }
            if (dt.Columns["LANGUAGE"] == null)
            {
                dt.Columns.Add("LANGUAGE");
                // Set the default value
                if (dt.Columns["LANGUAGE"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["LANGUAGE"] = "";
                    }
                }
            }
            if (dt.Columns["PARM_STYLE"] == null)
            {
                dt.Columns.Add("PARM_STYLE");
                // Set the default value
                if (dt.Columns["PARM_STYLE"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["PARM_STYLE"] = "";
                    }
                }
            }
            //Specific-status
        }// customizeVSDataTable

        /// <summary>
        /// Modifies the given DataTable to include context-specific columns.
        /// </summary>
        /// <param name="dt">The DataTable to modify.</param>
        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            // Generic-status
            base.customizeVSDataTableDetails(ref dt);

            if (dt.Columns["UDSCHEMA"] == null)
            {
                dt.Columns.Add("UDSCHEMA");
                // Set the default value
                if (dt.Columns["UDSCHEMA"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["UDSCHEMA"] = "";
                    }
                }
            }
            if (dt.Columns["SCALE"] == null)
            {
                dt.Columns.Add("SCALE");
                // Set the default value
                if (dt.Columns["SCALE"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // SCALE and LENGTH default to 0, where the text columns default to an
                        // empty string.
                        dr["SCALE"] = 0;
                    }
                }
            }
            if (dt.Columns["LENGTH"] == null)
            {
                dt.Columns.Add("LENGTH");
                // Set the default value
                if (dt.Columns["LENGTH"] != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["LENGTH"] = 0;
                    }
                }
            }
            //Specific-status
        }// customizeVSDataTableDetails

        public override VSCommand GetDbObject(String schemaName, String uniqueName)
        {
            // Quotes are doubled so that names containing an apostrophe stay inside the literal.
            // RTRIM lets fixed-width catalog values match untrimmed input.
            String strFilter = " where RTRIM(PROCSCHEMA) = '" + EscapeSqlLiteral(schemaName) + "' and RTRIM(PROCNAME) = '" + EscapeSqlLiteral(uniqueName) + "'";
            return getSQL(strFilter);

        }//GetDbObject

        private static string EscapeSqlLiteral(string value)
        {
            // Null passes through, and concatenating it yields an empty literal, so the filter
            // then matches only blank names.
            return value == null ? null : value.Replace("'", "''");
        }

        private VSCommand getSQL(String aFilter)
        {
            return base.GetSQLCommand(
				"SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, DEFINER, PARM_COUNT, DETERMINISTIC, LANGUAGE," +
				" IMPLEMENTATION," +
				" PARM_STYLE, CASE CONTAINS_SQL WHEN 'NONE' THEN 'N'" +
				" WHEN 'CONTAINS' THEN 'C' WHEN 'READS' THEN 'R' WHEN 'MODIFIES' THEN 'M' END, RESULT_SETS, REMARKS" +
				" FROM (SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, SPECIFIC_NAME AS SPECIFICNAME, ROUTINE_DEFINER AS DEFINER," +
                " IN_PARMS + OUT_PARMS + INOUT_PARMS AS PARM_COUNT, IS_DETERMINISTIC AS DETERMINISTIC," +
                " EXTERNAL_LANGUAGE AS LANGUAGE, EXTERNAL_NAME AS IMPLEMENTATION, PARAMETER_STYLE AS PARM_STYLE," +
                " SQL_DATA_ACCESS AS CONTAINS_SQL, RESULT_SETS," +
				" LONG_COMMENT AS REMARKS FROM QSYS2.SYSPROCS) AS TEMP " + aFilter + " ORDER BY PROCNAME, PROCSCHEMA");
        } //private getSQL

        public override VSCommand GetDbObjectDetails(String schemaName, String uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDB2).TraceError, "ArgumentException: GetDbObjectDetails");
            VsaiDB2Trace.FncData(518, 1, "ArgumentException: GetDbObjectDetails");
                throw new ArgumentException("GetDbObjectDetails");
            }
            String strFilter = " where RTRIM(PROCSCHEMA) = '" + EscapeSqlLiteral(schemaName) + "' and RTRIM(PROCNAME) = '" + EscapeSqlLiteral(uniqueName) + "'";
            return base.GetSQLCommand(getSQLDetails(strFilter));
        }

        public override VSCommand GetDbObjectDetails()
        {
            String strFilter = null;
            if (Filter != null)                                     // 117336 
            {
                strFilter = Filter.GetFilterString("PROCSCHEMA", "PROCNAME");
            }
            return base.GetSQLCommand(getSQLDetails(strFilter));
        }

        public override VSCommand GetDbObjectDrop(String schemaName, String uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDB2).TraceError, "ArgumentException: GetDbObjectDrop");
                VsaiDB2Trace.FncData(517, 1, "ArgumentException: GetDbObjectDrop");
                throw new ArgumentException("GetDbObjectDrop");
            }
            // Dropping by specific name targets a single overload, which is why uniqueName is
            // expected to be the specific name and not the procedure name.
            String sqlStatement = "drop specific procedure ";
            String schema = SQLIdentifierFormatter.FormatModelIdentifier(schemaName);
            String uname = SQLIdentifierFormatter.FormatModelIdentifier(uniqueName);

            return base.GetSQLCommand(sqlStatement + schema + "." + uname);
        }

        //private getSQLDetails
        private string getSQLDetails(String aFilter)
        {
            // A null filter becomes empty so that the query still ends in a valid ORDER BY.
            if (aFilter == null)
            {
                aFilter = "";
            }
            return "SELECT PROCSCHEMA, PROCNAME, SPECIFICNAME, PARMNAME, TYPENAME, UDSCHEMA, UDTYPE," +
                   " SOURCETYPE, NULLS," +
                   " LENGTH, PRECISION, SCALE, PARM_MODE," +
                   " CASE AS_LOCATOR WHEN 'YES' THEN 'Y' WHEN 'NO' THEN 'N' END," +
                   " CODEPAGE, ORDINAL, ISBINARYDATA " +
                   "FROM (SELECT ROUTINE_SCHEMA AS PROCSCHEMA, ROUTINE_NAME AS PROCNAME, PARM.SPECIFIC_NAME AS SPECIFICNAME, " +
                   "PARAMETER_NAME AS PARMNAME, PARM.DATA_TYPE AS TYPENAME, USER_DEFINED_TYPE_SCHEMA AS UDSCHEMA, DATA_TYPE_NAME AS UDTYPE, SOURCE_TYPE AS SOURCETYPE, " +
                   "PARM.IS_NULLABLE AS NULLS, PARM.CHARACTER_MAXIMUM_LENGTH AS LENGTH, " +
                   "PARM.NUMERIC_PRECISION AS PRECISION, " +
                   "PARM.NUMERIC_SCALE AS SCALE, PARAMETER_MODE AS PARM_MODE, AS_LOCATOR, PARM.CCSID AS CODEPAGE, PARM.ORDINAL_POSITION AS ORDINAL, " +
                   "SQLCOLS.DATA_TYPE AS ISBINARYDATA " +
                   "FROM QSYS2.SYSPARMS PARM LEFT OUTER JOIN QSYS2.SYSPROCS PROC " +
                   "ON (PARM.SPECIFIC_SCHEMA = PROC.SPECIFIC_SCHEMA AND " +
                   "PARM.SPECIFIC_NAME = PROC.SPECIFIC_NAME) " +
                   "LEFT OUTER JOIN QSYS2.SYSTYPES TYPES ON (DATA_TYPE_SCHEMA = TYPES.USER_DEFINED_TYPE_SCHEMA AND DATA_TYPE_NAME = TYPES.USER_DEFINED_TYPE_NAME)  " +
                   "LEFT OUTER JOIN SYSIBM.SQLPROCEDURECOLS SQLCOLS " +
                   "ON " +
                   " (PARM.SPECIFIC_SCHEMA = SQLCOLS.PROCEDURE_SCHEM AND " +
                   "  PARM.SPECIFIC_NAME = SQLCOLS.PROCEDURE_NAME AND " +
                   "  PARM.PARAMETER_NAME = SQLCOLS.COLUMN_NAME)" +
                   ") AS TEMP " + aFilter + " ORDER BY SPECIFICNAME, ORDINAL ASC";

        } // private getSQLDetails

        public override String GetDropDDL(IProcedure dbObject)
        {
            String DropStmt = "DROP ";
            StoredProcedure sp = dbObject as StoredProcedure;
            string sStmtSep = null;
            if (!UserSettingsUtil.getStatementSeparator(out sStmtSep))
                sStmtSep = Core.StatementSeparator;

            //check the schemaname is exist or not 
            string schemaName = sp.SchemaName;
            if (schemaName != null && schemaName.Trim().Length > 0)
            {
                schemaName += ".";
            }

            // Build DROP
            if (sp.SpecificName != null && sp.SpecificName.Length > 0)
            {
                // The drop, a COMMIT, and each separator go on their own lines, so the script can
                // run as separate statements.
                DropStmt += "SPECIFIC PROCEDURE " + schemaName + sp.SpecificName + "\r\n" + sStmtSep + "\r\nCOMMIT\r\n" + sStmtSep + "\r\n";
            }
            else
            {
                DropStmt += "PROCEDURE ";
                // Without a specific name, the procedure is identified by its full signature, so
                // that overloads sharing the same name are not confused.
                if (sp.SchemaName != null && sp.SchemaName.Length > 0)
                {
                    DropStmt += sp.SchemaName + ".";
                }
                DropStmt += sp.SignatureForPrivilges+ "\r\n" + sStmtSep + "\r\nCOMMIT\r\n" + sStmtSep + "\r\n";
            }
            return DropStmt;
        } // GetDropDDL

        public override String GetDropSource(IProcedure dbObject)
        {
            // The same text as GetDropDDL, except that both statements are commented out, so
            // running the source does not drop anything.
            String DropStmt = "-- Uncomment drop and commit to drop the procedure \r\n\r\n -- DROP ";
            StoredProcedure sp = dbObject as StoredProcedure;
            string sStmtSep = null;
            if (!UserSettingsUtil.getStatementSeparator(out sStmtSep))
                sStmtSep = Core.StatementSeparator;
            //check the schemaname is exist or not 
            string schemaName = sp.SchemaName;
            if (schemaName != null && schemaName.Trim().Length > 0)
            {
                schemaName += ".";
            }

            // Build DROP
            if (sp.SpecificName != null && sp.SpecificName.Length > 0)
            {
                DropStmt += "SPECIFIC PROCEDURE " + schemaName + sp.SpecificName + "\r\n" + sStmtSep + "\r\n-- COMMIT\r\n" + sStmtSep + "\r\n";
            }
            else
            {
                DropStmt += "PROCEDURE ";
                if (sp.SchemaName != null && sp.SchemaName.Length > 0)
                {
                    DropStmt += sp.SchemaName + ".";
                }
                DropStmt += sp.SignatureForPrivilges + "\r\n" + sStmtSep + "\r\n-- COMMIT\r\n" + sStmtSep + "\r\n";
            }
            return VSProviderUtil.GenerateDrop(DropStmt);
        } // GetDropSource

        //GetRoutineSource
        public override String GetRoutineSource(String schemaName, String uniqueName, String friendlyName)
        {
            String dbText = null;

            try
            {
                // Try the cache
                dbText = Model.createMaster().GetVSRoutineSource(this, schemaName, uniqueName, friendlyName);
                // On a cache miss the source is fetched synchronously and stored back through
                // SetVSRoutineSource.
                if (!StringUtil.bIsStringValid(dbText))
                {
                    // Runs sync
                    TaskGetRoutineSource task = getRoutineSourceTask(schemaName, uniqueName);
                    String errorMsg = null;
                    ArrayList arrResults = task.RunSync(out errorMsg);
                    DataSet ds = (DataSet)arrResults[0];
                    if (ds != null)
                    {
                        dbText = Model.createMaster().SetVSRoutineSource(
                            this, schemaName, uniqueName, friendlyName, ds);
                        // When the cache store returns null, the TEXT column is read straight from
                        // the first SP row of the dataset.
                        if (dbText == null)
                        {
                            // Calculate the message
                            String xml = ds.GetXml();
                            XmlDocument doc = new XmlDocument();

                            doc.LoadXml(xml);
                            XmlNode node = doc.SelectSingleNode("NewDataSet/SP");
                            if (node != null)
                            {
                                // Any failure while reading TEXT is ignored, so the method falls
                                // through and reports the null result below.
                                try
                                {
                                    dbText = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node, "TEXT").Trim();
                                }
                                catch
                                {
                                    // Leave it
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDB2).TraceError,e.Message);
                VsaiDB2Trace.FncData(516, 1, e.StackTrace);
                throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
            } // catch

            // An empty result is only traced. The caller receives null or an empty string rather
            // than an exception.
            if (!StringUtil.bIsStringValid(dbText))
            {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDB2).TraceError,"GetRoutineSource returned null");
                VsaiDB2Trace.FncData(516, 2, "GetRoutineSource returned null");
            }

            return dbText;
        }//GetRoutineSource

        public override VSCommand GetSourceSQL(String owner, String uniqueName)
        {
            // The owner value is matched against ROUTINE_SCHEMA, and the name against the specific
            // name.
            return base.GetSQLCommand("select ROUTINE_DEFINITION as text from QSYS2.SYSROUTINES where SPECIFIC_NAME = '" + EscapeSqlLiteral(uniqueName) + "' and ROUTINE_SCHEMA = '" + EscapeSqlLiteral(owner) + "'");
        } //GetSourceSQL

        public override String GetCreateDDL(IProcedure dbObject)
        {
            validationErrors = "";
            StoredProcedure sp = dbObject as StoredProcedure;
            DataConn conn = sp.Parent as DataConn;
            string schemaName = sp.SchemaName;
            if (schemaName != null && schemaName.Trim().Length > 0)
            {
                schemaName += ".";
            }
            if (!StringUtil.bIsStringValid(sp.Name))
            {
                validationErrors += CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }
            String refUserMsg = "";
            String signature = sp.GetSignature(conn.VsConnInst, out refUserMsg);
            if (refUserMsg != null && refUserMsg.Length > 0)
            {
                validationErrors += refUserMsg;
            }

            String createStmt = "CREATE PROCEDURE " + signature + "\r\n";
            // The clause is left out when the count is zero. A negative count would still be
            // emitted.
            if (sp.NumResultSets != 0) //Only if RESULT SETS is > 0
            {
                createStmt += " RESULT SETS " + sp.NumResultSets + "\r\n";

            }

            createStmt += "LANGUAGE SQL\r\n";

            // The specific name is qualified with the same schema prefix as the procedure, or left
            // bare when the schema is blank.
            if (sp.SpecificName != null && sp.SpecificName.Trim().Length > 0)
            {
                createStmt += " SPECIFIC " + schemaName + sp.SpecificName + "\r\n";
            }

            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390WLMEnv != null && sp.OS390SetupObject.OS390WLMEnv.Trim().Length > 0)
            {
                createStmt += "WLM ENVIRONMENT " + sp.OS390SetupObject.OS390WLMEnv + "\r\n";
            }
            if (sp.OS390SetupObject != null && sp.OS390SetupObject.OS390RunTimeOptions != null && sp.OS390SetupObject.OS390RunTimeOptions.Length > 0)
            {
                createStmt += "RUN OPTIONS '" + sp.OS390SetupObject.OS390RunTimeOptions + "'" + "\r\n";
            }

            // append the routine body
            createStmt += sp.SQLBody;

            String privilegeStmt = generateGrantRevokeStatement_ForPrivileges(conn, sp);

            if (StringUtil.bIsStringValid(privilegeStmt))
            {
                bool isValidDataType = false;
                IEnumerator myParams = sp.ParamList.Keys.GetEnumerator();
                while (myParams.MoveNext())
                {
                    Parameter curParam = (Parameter)sp.ParamList[myParams.Current];
                    if (curParam != null)
                    {
                        // A REAL or FLOAT parameter, or any type not in the connection's supported
                        // list, switches to the longer script form. In that form, when no specific
                        // name is set, the grant statements are wrapped so that their errors are
                        // switched off.
                        if (curParam.Dtype.Type.ToUpperInvariant().Equals("REAL") ||
                            curParam.Dtype.Type.ToUpperInvariant().Equals("FLOAT"))
                        {
                            isValidDataType = true;
                            break;
                        }
                        else
                        {
                            string[] supportedDTypes = conn.VsConnInst.GetSupportedDataTypes().ToArray();
                            bool bRet = false;
                            // A case-insensitive match against any supported type name clears the
                            // parameter. The loop does not stop at the first match, but the result
                            // is the same.
                            for (int i = 0; i < supportedDTypes.Length; i++)
                            {
                                if (curParam.Dtype.Type.ToUpperInvariant().Equals(supportedDTypes[i].ToString().ToUpperInvariant()))
                                    bRet = true;
                            }
                            if (!bRet)
                            {
                                isValidDataType = true;
                                break;
                            }
                        }
                    }
                }

                if (isValidDataType)//167855. Adding an additional set of Terminaters
                {
                    // With no specific name, the grants run between script options that switch
                    // errors off and then back on again.
                    if (sp.SpecificName == null || sp.SpecificName.Trim().Length == 0)
                    {
                        createStmt += "\r\n";
                        createStmt += Core.StatementSeparator;
                        createStmt += "\r\n-- <ScriptOptions errors= \"off\"/>";
                        createStmt += privilegeStmt;
                        createStmt += "\r\n";
                        createStmt += Core.StatementSeparator;
                        createStmt += "\r\n-- <ScriptOptions errors= \"on\"/>";
                        createStmt += "\r\n";
                        createStmt += Core.StatementSeparator;
                    }
                    else //If specific name defined, Just register these grant/pubilc privleges commented
                    {
                        createStmt += privilegeStmt;
                        createStmt += "\r\n";
                        createStmt += Core.StatementSeparator;
                    }
                }
                else //Original code
                {
                    createStmt += privilegeStmt;
                    createStmt += "\r\n";
                    createStmt += Core.StatementSeparator;
                }
            }

            // Validation errors collected from the name, the signature and the privileges are
            // raised all at once. The partly built script travels with the exception.
            if (validationErrors != null && validationErrors.Length > 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDB2).TraceError, validationErrors);
                VsaiDB2Trace.FncData(515, 1, validationErrors);
                throw new VSCreateDDLException(validationErrors, createStmt);
            }
            return createStmt;
        } // GetCreateDDL

        protected string generateGrantRevokeStatement_ForPrivileges(DataConn dc, StoredProcedure sp)
        {
            string grantStmt = "";
            try
            {
                if (dc != null && dc.VsConnInst != null)
                {
                    VSPrivilege privProvider = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (privProvider != null)
                    {
                        grantStmt += privProvider.GetGrantRevokeStatement(sp.ListOfPrivileges, sp);
                    }
                }
            }
            catch (VSCreateDDLException ex)
            {
                if ((ex.Message != null) && (ex.Message.Length > 0))
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors = validationErrors + ex.Message + "\r\n";
                    grantStmt += ex.DDL;
                    VsaiDB2Trace.FncData(514, 1, ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSDB2).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(514, 2, ex.StackTrace);
            }
            return grantStmt;
        }

        //Used for debugger - defect 189294
        public override String GetDefaultVersion(IProcedure obj)
        {
            //Return a specific value; also known as 'version ID'
            return "0";
        }// GetDefaultVersion

        /// <summary>
        /// This method gets the offset value of the procedure body for debugger.
        /// </summary>
        /// <returns></returns>
        public override int GetProcedureBodyOffsetForDebugger()
        {
            // The procedure body is reported one line below the start of the source for the
            // debugger.
            return 1;
        }// GetProcedureBodyOffsetForDebugger


        // INIT AS400 SPL AND REXX SP CHANGES

        public string[] getModifiedSPOptions(StoredProcedure oldSP, StoredProcedure newSP)
        {
            XmlDocument oldSPXmlDoc = new XmlDocument();
            XmlDocument newSPXmlDoc = new XmlDocument();
            oldSPXmlDoc.LoadXml(oldSP.GetXML());
            newSPXmlDoc.LoadXml(newSP.GetXML());

            String spXPath = @"/NewDataSet/SP";
            XmlNodeList oldSPNodeList = oldSPXmlDoc.DocumentElement.SelectNodes(spXPath);
            XmlNodeList newSPNodeList = newSPXmlDoc.DocumentElement.SelectNodes(spXPath);

            //Should be equal to SP_OPTIONS.length
            string[] oldNodeOptions = getSPOptions(oldSPNodeList);
            string[] newNodeOptions = getSPOptions(newSPNodeList);

            string[] modifiedOptions = new string[SP_OPTIONS.Length];

            for (int i = 0; i < SP_OPTIONS.Length; i++)
            {
                //Exception for SQL body
                if (i == 14)
                {
                    if (oldSP.SQLBody.Equals(newSP.SQLBody))
                    {
                        modifiedOptions[i] = "";
                        continue;
                    }
                    else
                    {
                        modifiedOptions[i] = SP_OPTIONS[i];
                        continue;
                    }
                }

                // Both arrays come from getSPOptions and never hold nulls, so a missing XML
                // element compares equal to an empty one.
                if (oldNodeOptions[i].Equals(newNodeOptions[i]))
                {
                    modifiedOptions[i] = "";
                    continue;
                }
                else
                {
                    modifiedOptions[i] = SP_OPTIONS[i];
                    continue;
                }
            }
            return modifiedOptions;
        }

        public bool isSPAlterOk(string[] sModifiedSPOptions)
        {
            DbConnection conn = DbConnection;
            // Opens the connection only to read ServerVersion. A connection that is already open
            // is left in its current state.
            if (conn.State == ConnectionState.Closed)
                conn.Open();

            int major = 0;
            int minor = 0;
            UIUtilities.getDBMajorMinorVersion(conn.ServerVersion, out major, out minor);

            // Altering is only considered from server version 5.4 upward. Any lower version always
            // reports that the procedure must be dropped and recreated.
            if ((major == 5 && minor >= 4) || (major > 5))
            {
                for (int i = 0; i < SP_OPTIONS.Length; i++)
                {

                    // A single changed option that cannot be altered makes the whole change
                    // require a drop and recreate.
                    if ((sModifiedSPOptions[i].Length > 0) && (!SUPPORTED_ALTER_OPTIONS[i]))
                    {
                        return false;
                    }
                }
            }
            else
            {
                //If connection not made to 5.4
                return false;
            }
            return true;
        }

        private string[] getSPOptions(XmlNodeList nodeList)
        {
            // get all of the information out of the xml
            XmlNode node = null;
            string nodeValue = null;
            string[] nodeOptions = new string[SP_OPTIONS.Length];

            // When there are several SP nodes, the values from the last node overwrite the earlier
            // ones. When the list is empty, every entry stays null, and the Equals call in
            // getModifiedSPOptions would then throw.
            foreach (XmlNode spNode in nodeList)
            {
                for (int j = 0; j < SP_OPTIONS.Length; j++)
                {
                    node = spNode.SelectSingleNode(SP_OPTIONS[j]);
                    if (node != null)
                    {
                        nodeValue = node.InnerText;
                        nodeOptions[j] = "";
                        if ((nodeValue != null) && (nodeValue.Length != 0))
                        {
                            nodeOptions[j] = nodeValue;
                        }
                    }
                    else
                    {
                        nodeOptions[j] = "";
                    }
                }
            }
            return nodeOptions;
        }

        public string getAlterDDL(String[] sModifiedSPOptions, StoredProcedure newSP, StoredProcedure oldSP)
        {
            String alterStmt = "";

            try
            {
                string schemaName = newSP.SchemaName;
                string oldSignature = "";
                string newSignature = "";
                string sSignature = "";
                string sResultSet = "";
                string sDebugMode = "";
                bool bSQLProc = false;
                if (schemaName != null && schemaName.Trim().Length > 0)
                {
                    schemaName += ".";
                }
                alterStmt = "ALTER PROCEDURE " + schemaName + newSP.Name;

                for (int i = 0; i < SP_OPTIONS.Length; i++)
                {
                    // ALTER SIGNATURE IF ANY PARAMETERS ARE MODIFIED => TAKE BEFORE AND AFTER SIGNATURE
                    if ((sModifiedSPOptions[i].Length > 0) && (SUPPORTED_ALTER_OPTIONS[i]))
                    {
                        // Indices 4 and 13 are the only alterable options that affect the
                        // parameter list. The other alterable options, RESULT_SETS and
                        // PROGRAM_TYPE, add no signature text here.
                        if (i == 4 || i == 13) //i=4 is PARM_COUNT, i=13 is COLUMNS
                        {
                            if (sSignature.Length == 0 && newSignature.Length == 0)
                            {
                                oldSignature = getBeforeSignature(oldSP);
                                newSignature = getAfterSignature(newSP);
                                // The before and after signatures are built once, even when both
                                // PARM_COUNT and COLUMNS changed. The check on the empty strings
                                // keeps the same parameter list from being emitted twice.
                                sSignature = oldSignature + newSignature;
                                // Once the signature is replaced, the routine body has to be
                                // restated too, so this flag makes the body get appended after the
                                // options.
                                bSQLProc = true;
                            }
                        }
                    }
                }

                // Result Sets, for all procedures. Do a basic statement.
                sResultSet = "\r\n RESULT SETS " + newSP.NumResultSets;

                // Debug mode
                switch (newSP.DebugMode)
                {
                    case RoutineCore.DebugModeOptions.ALLOW:
                        sDebugMode = "\r\n ALLOW DEBUG MODE ";
                        break;
                    case RoutineCore.DebugModeOptions.DISABLE:
                        sDebugMode = "\r\n DISABLE DEBUG MODE ";
                        break;
                    case RoutineCore.DebugModeOptions.DISALLOW:
                        sDebugMode = "\r\n DISALLOW DEBUG MODE ";
                        break;
                    default:
                        break;
                }
                alterStmt += sSignature + sResultSet + sDebugMode;

                //SQLBody for SQL procedure
                if (bSQLProc)
                {
                    alterStmt += "\r\n " + newSP.SQLBody;
                }

            }
            catch (Exception e)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                alterStmt = "";
            }

            return alterStmt;
        }

        public void updateMessagePane(string[] sModifiedSPOptions, StoredProcedure oldSP)
        {
            // A null array means there is nothing to report. A null oldSP would fail at the next
            // line.
            if (sModifiedSPOptions == null)
            {
                return;
            }
            string schemaName = oldSP.SchemaName;
            if (schemaName != null && schemaName.Trim().Length > 0)
            {
                schemaName += ".";
            }
            else
            {
                schemaName = "";
            }

            // Lists, under a heading, only the changed options that cannot be altered. Options
            // without their own message are shown by their option name.
            string changedOptions = CNLS.loadString("PROC_DROP_MSG", new string[] { "iSeries" }) + "\r\n";
            for (int i = 0; i < SP_OPTIONS.Length; i++)
            {
                if ((sModifiedSPOptions[i].Length > 0) && (!SUPPORTED_ALTER_OPTIONS[i]))
                {
                    if (i == 0)
                    {
                        changedOptions += " -" + CNLS.loadString("SUMMARY_PROC_NAME") + "\r\n";
                    }
                    else if (i == 1)
                    {
                        changedOptions += " -" + CNLS.loadString("SUMMARY_SPECIFIC_NAME") + "\r\n";
                    }
                    else if (i == 2)
                    {
                        changedOptions += " -" + CNLS.loadString("IDS_PARAM_LIKE_OWNER") + "\r\n";
                    }
                    else if (i == 4)
                    {
                        changedOptions += " -" + CNLS.loadString("ADDING_REMOVING_PROC_PARAMS") + "\r\n";
                    }
                    else if (i == 11)
                    {
                        changedOptions += " -" + CNLS.loadString("SP_LISTING_FILE_NAME2") + "\r\n";
                    }
                    else if (i == 12)
                    {
                        changedOptions += " -" + CNLS.loadString("SP_REFERENCING2") + "\r\n";
                    }
                    else if (i == 13)
                    {
                        changedOptions += " -" + CNLS.loadString("SP_PARAM_MOD") + "\r\n";
                    }
                    else if (i == 14)
                    {
                        changedOptions += " -" + CNLS.loadString("SP_SQLBODY_MOD") + "\r\n";
                    }
                    else
                    {
                        changedOptions += " -" + sModifiedSPOptions[i] + "\r\n";
                    }
                }
            }

            if (VSServiceProvider.OutputManagerInst != null)
                VSServiceProvider.OutputManagerInst.AddMessage("\r\n" + changedOptions);
        }

        private string getBeforeSignature(StoredProcedure oldSP)
        {
            IEnumerator myEnumer = oldSP.ParamList.Values.GetEnumerator();
            string BeforeSignature = "( \r\n    ";
            string objectName = "";
            string paramString = null;
            Parameter currParam = null;
            while (myEnumer.MoveNext())
            {
                currParam = (Parameter)myEnumer.Current;
                int basicDeclSize = currParam.Name.Length;
                switch (currParam.Mode)
                {
                    case Parameter.ParamMode.IN:
                        basicDeclSize += 2;
                        break;
                    case Parameter.ParamMode.OUT:
                        basicDeclSize += 3;
                        break;
                    case Parameter.ParamMode.INOUT:
                        basicDeclSize += 5;
                        break;
                }
                paramString = currParam.GetParamDecl(vsConnection, out objectName);
                // Strips the parameter name, its mode keyword and two separator characters from
                // the front of the declaration, leaving only the type. For a parameter named ABC
                // with mode Out that is 3 + 3 + 2 = 8 characters, which assumes the declaration
                // begins with the mode keyword and the name.
                paramString = paramString.Remove(0, basicDeclSize + 2);
                BeforeSignature += paramString + " , \r\n    ";
            }

            if (oldSP.ParamList.Count > 0)
            {
                // Removes the trailing " , \r\n    " (8 characters) that follows the last
                // parameter, then closes the list. With no parameters the only thing to trim is
                // the opening "\r\n    " (6 characters), giving "( ) ".
                BeforeSignature = BeforeSignature.Substring(0, BeforeSignature.Length - 8) + "\r\n ) ";
            }
            else
            {
                BeforeSignature = BeforeSignature.Substring(0, BeforeSignature.Length - 6) + ") ";
            }

            return BeforeSignature;
        }

        private string getAfterSignature(StoredProcedure newSP)
        {
            IEnumerator myEnumer = newSP.ParamList.Values.GetEnumerator();
            string AfterSignature = "\r\n REPLACE";
            string objectName = "";
            Parameter currParam = null;
            if (newSP.ParamList.Count > 0)
            {
                AfterSignature += " ( \r\n    ";
            }

            while (myEnumer.MoveNext())
            {
                currParam = (Parameter)myEnumer.Current;
                AfterSignature += currParam.GetParamDecl(vsConnection, out objectName) + " , \r\n    ";
            }
            if (newSP.ParamList.Count > 0)
            {
                // Drops the last " , \r\n    " separator, which is 8 characters. With no
                // parameters the result is just "\r\n REPLACE" and no parameter list.
                AfterSignature = AfterSignature.Substring(0, AfterSignature.Length - 8) + "\r\n ) ";
            }
            return AfterSignature;
        }
        // END INIT AS400 SPL AND REXX SP CHANGES
    }
} // end namespace
