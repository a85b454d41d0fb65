using System;
using System.Data;
using System.Xml;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Procedure implementation for IfxProvider.
    /// </summary>
    public class ProcedureIfx1170 : ProcedureIfx
    {
        /// <summary>
        /// The database connection
        /// </summary>
        private VSConnection vsConnection;

        /// <summary>
        /// getting MODIFIABLE option from new SP object that is been altered
        /// </summary>
        private static string[] IDS_OPTIONS = { 
                            "PROCNAME", "SPECIFICNAME", "PROCSCHEMA", "DEFINER",
                            "PARM_COUNT", "LANGUAGE",
                            "RESULT_SETS", "PROGRAM_TYPE", "SPECIFICSCHEMA",
                            "VERSION", "ROUTINE_MODIFIER", "LISTING_FILE_NAME", 
                            "REFERENCING", "COLUMNS", "SQLBody"};

        /// <summary>
        /// Only 11.10 and later version of Informix supports ALTER PROCEDURE for modifying
        /// ROUTINE MODIFIER option.
        /// </summary>
        private static bool[] SUPPORTED_ALTER_OPTIONS = { false,false, false, false, false, false, false, false, false, false, true, false, false, false, false };

        /// <summary>
        /// Provider.i_Procedure constructor
        /// </summary>
        /// <param name="vsConnection">Database Connection</param>
        public ProcedureIfx1170(VSConnection vsConnection)
            : base(vsConnection)
        {
            // Objects are named by signature rather than plain name, so overloaded procedures stay
            // distinct.
            NameColumnName = "SIGNATURE";
            statementSeparator = Core.StatementSeparator;
            this.vsConnection = vsConnection;
        }

        /// <summary>
        /// Doubles single quotes so that a value can be placed inside an SQL string literal.
        /// </summary>
        /// <param name="value">Value to escape</param>
        /// <returns>Escaped value</returns>
        private static string EscapeLiteral(string value)
        {
            // A null value stays null. String concatenation then inserts nothing, so the generated
            // literal becomes ''.
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }
                
        /// <summary>
        /// Gets the list of database objects for this IProcedure
        /// </summary>
        /// <returns>Returns
        /// SQL string to retrieve the list of objects</returns>
        public override VSCommand GetDbObject()
        {
            String strSchemaName = null;

            if (this.Filter != null)
            {
                strSchemaName = this.Filter.GetFilterString("owner", "procname");
                // we need to replace "where" with "and"
                if (strSchemaName != null)
                {
                    if (strSchemaName.StartsWith(" where", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Substring(7) drops the seven characters " where " so the filter can
                        // follow other conditions. For example, " where owner = 'x'" becomes " and
                        // owner = 'x'". This assumes a space follows "where".
                        strSchemaName = " and " + strSchemaName.Substring(7);
                    }
                }
            }
            String tempRoutineTable;

            // Refresh routines table associated with this database connection.
            RoutineIfx1170.RefreshRoutines(DbConnection, 't', out tempRoutineTable, strSchemaName, (this.Filter != null) && this.Filter.ExcludeSystemSchemas);

            // The statement reads the temporary routine table filled by RefreshRoutines, so that
            // refresh must run first. The ORDER BY 2, 1 sorts by procedure name, then owner.
            VSCommand cmd = GetSQLCommand("select \n"
                + "    owner as \"PROCSCHEMA\", \n"
                + "    procname as \"PROCNAME\", \n"
                + "    specificname as \"SPECIFICNAME\", \n"
                + "    signature as \"SIGNATURE\", \n"
                + "    owner as \"DEFINER\", \n"
                + "    procid as \"PROCID\", \n"
                + "    owner as \"SPECIFICSCHEMA\",  \n"
                + "    numargs as \"PARM_COUNT\", \n"
                + "    procflags as \"DEBUG_MODE\", \n"
                + "    '' as  \"FENCED\", \n"
                + "    langname as \"LANGUAGE\", \n"
                + "    externalname as \"CLASS\", \n"
                + "    externalname as \"JAR_ID\", \n"
                + "    paramstyle as \"PARM_STYLE\", \n"
                + "    '' as \"CONTAINS_SQL\", \n"
                + "    'M' as \"PROGRAM_TYPE\", \n"
                + "    0 as \"RESULT_SETS\", \n"
                + "    documentation as \"REMARKS\", \n"
                + "    '' as \"PACKAGENAME\" \n"
                + "from  \n    " + tempRoutineTable + "\n"
                + "order by 2, 1");

            return cmd;
        }

        /// <summary>
        /// Gets the SQL to retrieve a single object.
        /// </summary>
        /// <param name="schemaName">Schema name of the database object</param>
        /// <param name="uniqueName">Name of the database object</param>
        /// <returns>Returns
        /// SQL string to retrieve the object</returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(469, 1, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }

            // "()" is appended only when neither parenthesis is present. A name with just one
            // parenthesis is passed through unchanged.
            if (uniqueName.IndexOf("(") == -1 && uniqueName.IndexOf(")") == -1)
            {
                // if there is no signature add { ~ }
                uniqueName += "()";
            }

            // Get the procName and signature
            string[] procNameParamType = getProcNameParamTypes(uniqueName);
            string sFilter;

            // If we didn't get a signature, get the first one
            if (procNameParamType[1] == null || procNameParamType[1].Trim().Length == 0)
            {
                sFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n"
                          + " and TRIM(trailing ' ' from procname) = '" + EscapeLiteral(procNameParamType[0]) + "'\n";
            }
            else
            {
                sFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n"
                          + " and TRIM(trailing ' ' from procname) = '" + EscapeLiteral(procNameParamType[0]) + "'\n"
                          + " and TRIM(trailing ' ' from ifx_param_types(procid)) = '" + EscapeLiteral(procNameParamType[1]) + "'\n";
            }
            return getSQL(sFilter);
        }

        /// <summary>
        /// Gets the SQL to retrieve a single object.  Exists to work around ANSI bug in V9 drivers
        /// around matching b/w params
        /// </summary>
        /// <param name="schemaName">Schema name of the stored procedure</param>
        /// <param name="uniqueName">Name of stored procedure</param>
        /// <param name="procId">Proc Id - maybe null</param>
        /// <returns>Returns
        /// SQL string to retrieve the objects</returns>
        public override VSCommand GetDbObject(string schemaName, string uniqueName, string procId)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError, "ArgumentException: GetDbObjectDetails");
                VsaiDB2Trace.FncData(469, 1, "ArgumentException: GetDbObjectDetails");
                throw new System.ArgumentException("GetDbObjectDetails");
            }

            if (uniqueName.IndexOf("(") == -1 && uniqueName.IndexOf(")") == -1)
            {
                // if there is no signature add { ~ }
                uniqueName += "()";
            }

            // Get the procName and signature
            string[] procNameParamType = getProcNameParamTypes(uniqueName);
            string sFilter;

            // we know the procid use it if its' available
            if (procId != null && procId.Trim().Length > 0)
            {
                // The procid is compared as a quoted literal, not as a bare number.
                sFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n"
                          + " and TRIM(trailing ' ' from procname) = '" + EscapeLiteral(procNameParamType[0]) + "'\n"
                          + " and procid = '" + EscapeLiteral(procId) + "'\n";
            }
            else if (procNameParamType[1] == null)
            {
                sFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n"
                          + " and TRIM(trailing ' ' from procname) = '" + EscapeLiteral(procNameParamType[0]) + "'\n";
            }
            else
            {
                sFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n"
                          + " and TRIM(trailing ' ' from procname) = '" + EscapeLiteral(procNameParamType[0]) + "'\n"
                          + " and TRIM(trailing ' ' from ifx_param_types(procid)) = '" + EscapeLiteral(procNameParamType[1]) + "'\n";
            }

            return getSQL(sFilter);
        }

        /// <summary>
        /// Gets the SQL to retrieve a single object in detail.
        /// </summary>
        /// <param name="schemaName">Schema name of the database object</param>
        /// <param name="uniqueName">Name of the database object</param>
        /// <param name="procId">Proc ID</param>
        /// <returns>Returns
        /// SQL string to retrieve the object
        /// </returns>
        public override VSCommand GetDbObjectDetails(string schemaName,
                                                    string uniqueName,
                                                    string procId)
        {
            if (schemaName == null || schemaName.Length == 0 || uniqueName == null || uniqueName.Length == 0)
            {
                throw new System.ArgumentException("GetDbObjectDetails");
            }
            // This value is overwritten on the next line, so the filter always carries owner, name
            // and procid.
            String sFilter = "";

            // The "p." prefix relies on the query built by getSQLDetails, which aliases the
            // procedure table as p.
            sFilter = "    TRIM(trailing ' ' from owner) = '" + EscapeLiteral(schemaName) + "'\n"
                      + " and TRIM(trailing ' ' from procname) = '" + EscapeLiteral(uniqueName) + "'\n"
                      + " and p.procid = '" + EscapeLiteral(procId) + "'\n";

            return GetSQLCommand(getSQLDetails(sFilter));
        }

        /// <summary>
        /// gets the SQL for Procedures
        /// </summary>
        /// <param name="aFilter"> Schema Name filter</param>
        /// <returns>Vscommand</returns>
        internal override VSCommand getSQL(string aFilter)
        {
            VSCommand cmd = GetSQLCommand("SELECT \n"
                                  + "    owner as \"PROCSCHEMA\",  \n"
                                  + "    procname as \"PROCNAME\",  \n"
                                  + "    specificname as \"SPECIFICNAME\", \n"
                                  + "    owner as \"DEFINER\", \n"
                                  + "    numargs as \"PARM_COUNT\", \n"
                                  + "    procflags as \"DEBUG_MODE\", \n"
                                  + "    procid as \"PROCID\", \n"
                                  + "    owner as \"SPECIFICSCHEMA\",  \n"
                                  + "    '' as \"FENCED\", \n"
                                  + "    '' as \"LANGUAGE\", \n"
                                  + "    '' as \"CLASS\", \n"
                                  + "    '' as \"JAR_ID\", \n"
                                  + "    paramstyle as \"PARM_STYLE\", \n"
                                  + "    variant as \"ROUTINE_MODIFIER\", \n"
                                  + "    '' as \"CONTAINS_SQL\", \n"
                                  + "    '' as \"PROGRAM_TYPE\", \n"
                                  + "    0 as \"RESULT_SETS\", \n"
                                  + "    '' as \"REMARKS\", \n"
                                  + "    '' as \"PACKAGENAME\"  \n"
                                  + "from  informix.sysprocedures \n"
                                  + "where \n" + aFilter
                                  + " order by \n    \"PROCSCHEMA\", \"PROCNAME\" \n");

            return cmd;
        }
        

        // ******************** Add/Drop/Alter Operations ***********************
        /// <summary>
        /// Creates DDL for the SP
        /// </summary>
        /// <param name="dbObject">StoredProcedure Object</param>
        /// <returns>DDL The DDL for this object</returns>
        public override string GetCreateDDL(IProcedure dbObject)
        {
            validationErrors = "";
            StoredProcedure iSP = dbObject as StoredProcedure;
            DataConn dataConn = iSP.Parent as DataConn;

            string sSchemaName = iSP.SchemaName;
            // The trailing dot is added only for a non-blank schema. An empty schema leaves
            // SPECIFIC unqualified.
            if ((sSchemaName != null) && (sSchemaName.Trim().Length != 0))
            {
                sSchemaName += ".";
            }
            if (!StringUtil.bIsStringValid(iSP.Name))
            {
                validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
            }

            String signatureErrors = "";
            String procSignature = iSP.GetSignature(dataConn.VsConnInst, out signatureErrors);
            if ((signatureErrors != null) && (signatureErrors.Length != 0))
            {
                validationErrors += signatureErrors;
            }

            // "ON"/OFF" option support not provided  in Informix DBA.
            // We generate following statement to support debugging.
            String DDL = "SET ENVIRONMENT DEBUGMODE ";
            // An IntDebugMode of 0 produces 'ON'. Any other value produces 'OFF'.
            if (iSP.IntDebugMode == 0)
                DDL += "'ON'";
            else
                DDL += "'OFF'";
            // The separator ends the SET ENVIRONMENT statement before CREATE PROCEDURE, so each is
            // run on its own.
            DDL += "\r\n" + statementSeparator + "\r\n";

            DDL += "CREATE PROCEDURE " + procSignature + "\r\n";

            if ((iSP.Referencing != null) && (iSP.Referencing.Length != 0))
            {
                DDL += iSP.Referencing + "\r\n";
            }

            if ((iSP.SpecificName != null) && (iSP.SpecificName.Length != 0))
            {
                // sSchemaName already ends with "." when set, so it joins directly to the specific
                // name.
                DDL += " SPECIFIC " + sSchemaName + iSP.SpecificName + "\r\n";
            }

            if ((iSP.RoutineModifier != null) && (iSP.RoutineModifier.Length != 0))
            {
                DDL += " WITH (" + iSP.RoutineModifier + ")\r\n";
            }

            DDL += iSP.SQLBody + "\r\n";
            DDL += "END PROCEDURE \r\n";

            if ((iSP.Comment != null) && (iSP.Comment.Length != 0))
            {
                DDL += "DOCUMENT '" + EscapeLiteral(iSP.Comment) + "'\r\n";
            }

            if ((iSP.ListingFileName != null) && (iSP.ListingFileName.Length != 0))
            {
                DDL += "WITH LISTING IN '" + iSP.ListingFileName + "'\r\n";
            }

            // Grant and revoke statements follow the procedure text. A separator is added only
            // when there are privilege statements.
            String sPrivileges = generateGrantRevokeStatement_ForPrivileges(dataConn, iSP);
            if (StringUtil.bIsStringValid(sPrivileges))
            {
                DDL += sPrivileges;
                DDL += "\r\n" + Core.StatementSeparator;
            }

            // Validation problems are collected rather than thrown one by one. The exception
            // carries the generated DDL so the caller can still show the script.
            if ((validationErrors != null) && (validationErrors.Length != 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, validationErrors);
                VsaiDB2Trace.FncData(4, 1, validationErrors);
                // Include DDL with an exception.
                throw new VSCreateDDLException(validationErrors, DDL);
            }

            return DDL;
        }

        /// <summary>
        /// Returnes the ALTER DDL based on the new stored procedure object and old sp object.
        /// </summary>
        /// <param name="oldDbObject">Old SP object</param>
        /// <param name="newDbObject">New SP object</param>
        /// <returns>DDL </returns>
        public override String GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
        {
            string DDL = null;
            string tempDDL = null;
            validationErrors = "";

            bool bIsSPDirty;
            bool bIsBodyDirty;
            bool isAlterSPCapableWithoutDrop = false;
            string[] modifiedSPOptions = null;

            try
            {
                StoredProcedure newSP = newDbObject as StoredProcedure;
                StoredProcedure oldSP = oldDbObject as StoredProcedure;
                if ((oldSP == null) || (newSP == null))
                {
                    return null;
                }

                // The body is checked separately, because a body change alone also forces drop and
                // recreate.
                bIsSPDirty = newSP.isSPDirty(oldSP);
                bIsBodyDirty = isSQLBodyDirty(oldSP, newSP);

                if (bIsSPDirty)
                {
                    modifiedSPOptions = getModifiedSPOptions(oldSP, newSP);
                    isAlterSPCapableWithoutDrop = isSPAlterOk(modifiedSPOptions);
                }

                // ALTER is used only when properties changed and every changed option can be
                // altered on this server. Any other change goes through drop and create.
                if ((bIsSPDirty) && (isAlterSPCapableWithoutDrop != false))
                {
                    // Script errors are switched off before ALTER.
                    DDL += "\r\n" + statementSeparator + "\r\n";
                    DDL += "-- <ScriptOptions errors= \"off\"/>";
                    DDL += "\r\n" + statementSeparator + "\r\n";
                    //Add ALTER DDL
                    DDL += getAlterDDL(modifiedSPOptions, newSP, oldSP);
                    DDL += "\r\n" + statementSeparator + "\r\n";
                }
                else if (bIsSPDirty || bIsBodyDirty)
                {
                    // The message pane is updated before the drop-and-create script is built.
                    // modifiedSPOptions is null when only the body changed.
                    updateMessagePane(modifiedSPOptions, oldSP);
                    DDL += "\r\n" + statementSeparator + "\r\n";
                    DDL += "-- <ScriptOptions errors= \"off\"/>";
                    DDL += "\r\n" + statementSeparator + "\r\n";
                    // The drop runs with errors off, so a missing procedure does not stop the
                    // script. Errors are switched back on before CREATE, so creation failures are
                    // reported. Keep this order.
                    DDL += GetDropDDL(oldSP);
                    DDL += "-- <ScriptOptions errors= \"on\"/>";
                    DDL += "\r\n" + statementSeparator + "\r\n";
                    DDL += GetCreateDDL(newSP);
                }
                else
                {
                    // Reached only when neither properties nor body changed, so only privilege
                    // differences remain.
                    tempDDL = constructAlterPrivilegesSql(oldSP, newSP);
                    if ((tempDDL != null) && (tempDDL.Trim().Length > 0))
                    {
                        // The "\n\r" order differs from the "\r\n" used elsewhere.
                        DDL += "\n\r" + tempDDL;
                    }
                }
            }
            catch (VSCreateDDLException vsCreateDdlException)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, vsCreateDdlException.StackTrace);
                VsaiDB2Trace.FncData(5, 1, vsCreateDdlException.StackTrace);
                DDL += vsCreateDdlException.DDL;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(5, 2, e.StackTrace);
            }

            // validationErrors is shared state. It is reset at the start and may be filled by
            // GetCreateDDL or getAlterDDL.
            if ((validationErrors != null) && (validationErrors.Length != 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, validationErrors);
                VsaiDB2Trace.FncData(5, 3, validationErrors);
                // Include DDL with an exception.
                throw new VSCreateDDLException(validationErrors, DDL);
            }

            return DDL;
        }

        /// <summary>
        /// Returnes the ALTER DDL based on the new stored procedure object and old sp object if IfxProvider is  
        /// capable of modifying the SP.
        /// </summary>
        /// <param name="sModifiedSPOptions">modified SP properties information</param>
        /// <param name="newSP">newSP</param>
        /// <param name="oldSP">oldSP</param>
        /// <returns>DDL </returns>
        private string getAlterDDL(string[] sModifiedSPOptions, StoredProcedure newSP, StoredProcedure oldSP) {
            string DDL = "";
            try
            {
                string sSchemaName = newSP.SchemaName;
                if (((sSchemaName != null) && (!sSchemaName.Trim().Equals(""))))
                {
                    sSchemaName = sSchemaName + ".";
                }
                if (!(StringUtil.bIsStringValid(newSP.Name)))
                {
                    validationErrors = validationErrors + CNLS.loadString("USER_ERROR_PROC_NAME") + "\r\n";
                }
                // ALTER PROCEDURE uses the plain name, not the signature.
                DDL = "ALTER PROCEDURE " + sSchemaName + newSP.Name + "\r\n";

                // See if routine modifier not null and not equal to old sp routine modifier
                string newRoutineModifier = newSP.RoutineModifier;
                string oldRoutineModifier = oldSP.RoutineModifier;
                string modify = "";

                if (newRoutineModifier == null)
                {
                    newRoutineModifier = "";
                }
                if (oldRoutineModifier == null)
                {
                    oldRoutineModifier = "";
                }

                // MODIFY is used only when both old and new modifiers are non-blank. With no old
                // modifier, the WITH clause adds the modifier instead.
                if ((newRoutineModifier).Trim().Length > 0 && (oldRoutineModifier.Trim().Length > 0))
                {
                    modify = "MODIFY ";
                }

                // This check uses the raw property, so a null or empty new modifier leaves only
                // the ALTER PROCEDURE line.
                if ((newSP.RoutineModifier != null) && (!newSP.RoutineModifier.Equals("")))
                {
                    DDL = DDL + " WITH (" + modify + newSP.RoutineModifier + ")\r\n";
                }

                // Throw an exception (up the stack) if we have collected any validation errors.
                if ((validationErrors != null) && (validationErrors.Length != 0))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDL).TraceError, validationErrors);
                    VsaiDB2Trace.FncData(5, 4, validationErrors);
                    //Include DDL with an exception.
                    throw new VSCreateDDLException(validationErrors, DDL);
                }
            } catch (Exception e)
            {
                VSServiceProvider.OutputManagerInst.AddMessage(e.Message);
                VsaiDB2Trace.FncData(5, 5, e.Message);
            }
            return DDL;
        }

        /// <summary>
        /// Determine if  Informix Provider is capable of altering the SP without dropping recreating it.
        /// </summary>
        /// <param name="sModifiedSPOptions">SP modified options</param>
        /// <returns>True if Informix Provider can alter, else returns false</returns>
        private bool isSPAlterOk(string[] sModifiedSPOptions) {
            // The connection is opened if closed, because ServerVersion is needed. It is not
            // closed here.
            System.Data.Common.DbConnection vsconnection = this.DbConnection;
            if (vsconnection.State == ConnectionState.Closed)
                vsconnection.Open();

            int serverMajorVersion = 0;
            int serverMinorVersion = 0;
            UIUtilities.getDBMajorMinorVersion(vsconnection.ServerVersion, out serverMajorVersion, out serverMinorVersion);

            // only 11.10 and later version of informix supports alter procedure.
            if ((serverMajorVersion == 11 && serverMinorVersion >= 10) || (serverMajorVersion > 11)) {
                for (int i = 0; i < IDS_OPTIONS.Length; i++)
                    // if any of the modified options is not one of supported alter list, return false
                {
                    // sModifiedSPOptions must be parallel to IDS_OPTIONS and
                    // SUPPORTED_ALTER_OPTIONS. A non-empty entry marks a changed option, and any
                    // changed option other than ROUTINE_MODIFIER (index 10) rules out ALTER.
                    if (sModifiedSPOptions[i].Length >0 && !SUPPORTED_ALTER_OPTIONS[i])
                        return false;
                }

            } else {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determine if there is any options that were modified in SP. 
        /// </summary>
        /// <param name="oldSP">
        /// old SP that was modified
        /// </param>
        /// <param name="newSP">
        /// One of the options and its new value is converted to string array .
        /// </param>
        /// <returns>Modified options converted to string array</returns>
        private string[] getModifiedSPOptions(StoredProcedure oldSP, StoredProcedure newSP) {
            XmlDocument xdoc1 = new XmlDocument();
            XmlDocument xdoc2 = new XmlDocument();

            // get string representation of old SP
            xdoc1.LoadXml(oldSP.GetXML());
            // get string representation of latest SP
            xdoc2.LoadXml(newSP.GetXML());

            // select a stored procedure row
            string xpathExp = "/NewDataSet/SP";
            XmlNodeList oldNodeList = xdoc1.DocumentElement.SelectNodes(xpathExp);
            XmlNodeList newNodeList = xdoc2.DocumentElement.SelectNodes(xpathExp);

            // get all the options of old and new SP
            string[] oldSPOptionsArray = getSPOptions(oldNodeList);
            string[] newSPOptionsArray = getSPOptions(newNodeList);

            // save the changed options into the modifiedSPOptions array
            string[] modifiedSPOptions = new string[IDS_OPTIONS.Length];
            // Entries are "" when unchanged or the option name when changed, in IDS_OPTIONS order.
            for (int i = 0; i < IDS_OPTIONS.Length; i++)
            {
                // When body is different, the procedure has to be dropped
                if (i == 14)
                {
                    if ((oldSP.SQLBody).Equals(newSP.SQLBody))
                    {
                        modifiedSPOptions[i] = "";
                    }
                    else
                    {
                        modifiedSPOptions[i] = IDS_OPTIONS[i];
                    }
                }
                else if (oldSPOptionsArray[i].Equals(newSPOptionsArray[i]))
                {
                    modifiedSPOptions[i] = "";
                }
                else
                {
                    modifiedSPOptions[i] = IDS_OPTIONS[i];
                }

            }
            return modifiedSPOptions;
        }

        /// <summary>
        /// Gets the individual SP option values
        /// </summary>
        /// <param name="nodeList">xModifiablenode List having the modifiable  option</param>
        /// <returns>SP option string</returns>
        private string[] getSPOptions(XmlNodeList nodeList) {
            XmlNode currNode = null;
            string sNodeValue = null;
            string[] spOptions = new string[IDS_OPTIONS.Length];

            // Each matching SP row overwrites the array, so with several rows the last one wins.
            // With no rows, every entry stays null.
            foreach (XmlNode node in nodeList)
            {
                
                for (int i = 0; i < IDS_OPTIONS.Length; i++)
                {
                    currNode = node.SelectSingleNode(IDS_OPTIONS [i]);
                    if (currNode != null)
                    {
                        sNodeValue = currNode.InnerText;
                        // A missing element and an empty value both become "", so adding or
                        // removing an empty element is not seen as a change.
                        spOptions[i] = "";
                        if (sNodeValue != null && sNodeValue.Length != 0)
                        {
                            spOptions [i]= sNodeValue;
                        }
                    }
                    else
                    {
                        spOptions [i] = "";
                    }
                }
            }
            return spOptions;
        }



        // ******************** Debugger ***********************

        /// <summary>
        /// LaunchDebugger launches the debugger for this procedure object. Both, the MS Server Explorer
        /// and IBM Data Explorer call this method to launch the debugger for a procedure. Note that the
        /// procedureName cannot contain any of the following invalid characters:
        /// ?/\:*?&lt;&gt;|
        /// </summary>
        /// <param name="procedureName">Escaped procedure name.</param>
        /// <param name="procedureSchema">Escaped schema name.</param>
        /// <param name="specificName">Escaped specific name.</param>
        public override void LaunchDebugger(string procedureName, string procedureSchema, string specificName)
        {
            // Each argument may be null, in which case it is passed on unchanged.
            if (procedureName != null)
            {
                // Strip the double quotes off the name
                procedureName = procedureName.Replace("\"", " ").Trim();
            }

            if (procedureSchema != null)
            {
                // Strip the double quotes off the schema name
                procedureSchema = procedureSchema.Replace("\"", " ").Trim();
            }

            if (specificName != null)
            {
                // Strip the double quotes off the specific name
                specificName = specificName.Replace("\"", " ").Trim();
            }

            DebugLaunch.LaunchUnifiedDebugger(this, procedureName, procedureSchema, specificName);
        }

        /// <summary>
        /// QueryStatusDebug determines if the debugger for this procedure object can be launched.
        /// </summary>
        /// <param name="procedureName">Name of the procedure that needs to be debugged.</param>
        /// <param name="procedureSchema">Schema of the procedure that needs to be debugged.</param>
        /// <param name="specificName">Specific name of the procedure that needs to be debugged.</param>
        /// <param name="visible">Indicates if this method should make the debug object visible.</param>
        /// <param name="enabled">Indicates if this method should make the debug object enabled.</param>
        override public void QueryStatusDebug(string procedureName, 
                                              string procedureSchema, string specificName,
                                              out bool visible, out bool enabled)
        {
            if (procedureName != null)
            {
                // Strip the double quotes off the name
                procedureName = procedureName.Replace("\"", " ").Trim();
            }

            if (procedureSchema != null)
            {
                // Strip the double quotes off the schema name
                procedureSchema = procedureSchema.Replace("\"", " ").Trim();
            }

            if (specificName != null)
            {
                // Strip the double quotes off the specific name
                specificName = specificName.Replace("\"", " ").Trim();
            }

            // These arguments are cleaned exactly as in LaunchDebugger, so the status check and
            // the launch see the same names.
            DebugLaunch.QueryStatusLaunchUnifiedDebugger(this, procedureName, procedureSchema,
                                                     specificName, out visible, out enabled);
        }

        /// <summary>
        /// Gets the SQL to retrieve the source text of a procedure.
        /// </summary>
        /// <param name="owner">Owner of the procedure</param>
        /// <param name="uniqueName">Name of the procedure</param>
        /// <param name="version">Proc ID of the procedure</param>
        /// <returns>SQL command that retrieves the procedure text</returns>
        public override VSCommand GetSourceSQL(string owner, string uniqueName, string version)
        {
            // The version argument holds the procid. datakey 'T' selects the text rows of
            // sysprocbody, and a procedure may span several rows.
            return GetSQLCommand("select CAST(a.data AS LVARCHAR) as \"TEXT\" "
                                 + "from informix.sysprocbody a, informix.sysprocedures b "
                                 + "where a.datakey = 'T' and a.procid = b.procid and a.procid = '" + EscapeLiteral(version) + "' "
                                 + "order by a.seqno");
        }

    } // ProcedureIfx1170

}
