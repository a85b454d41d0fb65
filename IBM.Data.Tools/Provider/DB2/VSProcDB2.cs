#region Using directives

using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Xml;

using IBM.Data.DB2;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.LUW;
using IBM.Data.Tools.Provider.DB2.zSeries;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcxml;

using Microsoft.VisualStudio.CommandBars;

using db2vsaicl = IBM.Data.Tools.Provider.DB2;
using db2ctrls = IBM.Data.Tools.GUI.Designers;
using Convert = System.Convert;

#endregion Using directives

namespace IBM.Data.Tools.Provider.DB2
{
    #region Class definition

    /// <summary>
    /// VSProc
    /// prepares the sql statements which are related to procedures
    /// </summary>
    public class VSProcDB2 : VSProc
    {
        #region Fields

        public string validationErrors = "";
        /// <summary>
        /// The statement separator used between generated statements
        /// </summary>
        public string statementSeparator;

        private VSConnection vsConnection;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructor from VSConnection
        /// </summary>
        /// <param name="vsConnection"></param>
        public VSProcDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
            this.vsConnection = vsConnection;
            // The separator is taken once, at construction. Later changes to the setting are not
            // seen by this instance.
            statementSeparator = Core.StatementSeparator;
        }

        #endregion

        #region Delegates and Events

        #endregion

        #region Methods

        /// <summary>
        /// Category: Public Method.
        /// Creates the User-Interface-specific Parameter-Property object
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new SPParamPropertiesDB2(this.VsConnectionInst);
        }

        /// <summary>
        /// Deploy to XSR
        /// </summary>
        /// <param name="schemaName">Schema name</param>
        /// <param name="objectName">Procedure name</param>
        /// <param name="xsrschema">XSR schema</param>
        /// <param name="xsrname">XSR name</param>
        public override bool DeployXSRWebService(string schemaName, string objectName, string xsrschema, string xsrname)
        {
            // The command text is the two-part name schema.procedure, run as a stored procedure.
            VSCommand vsCmd = this.VsConnectionInst.CreateCommand(schemaName + "." + objectName);
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            return this.VsConnectionInst.MSWebServiceProvider.DeployXSRWebService(schemaName, objectName, vsCmd.DbCommandInst, xsrschema, xsrname);
        }

        /// <summary>
        /// Deploy to MSWebService
        /// </summary>
        /// <param name="schemaName">Schema name</param>
        /// <param name="objectName">Procedure name</param>
        public override bool DeployMSWebService(string schemaName, string objectName)
        {
            // Quotes are replaced with spaces and then trimmed, so surrounding quotes are removed:
            // "\"S1\"" becomes "S1". A quote inside a name becomes a space.
            schemaName = schemaName.Replace("\"", " ").Trim();
            objectName = objectName.Replace("\"", " ").Trim();
            VSCommand vsCmd = this.VsConnectionInst.CreateCommand(schemaName + "." + objectName);
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            return this.VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, vsCmd.DbCommandInst);
        }

        /// <summary>
        /// Deploy to IBMWebService
        /// </summary>
        /// <param name="schemaName">Schema name</param>
        /// <param name="objectName">Procedure name</param>
        public override bool DeployIBMWebService(string schemaName, string objectName)
        {
            VSCommand vsCmd = this.VsConnectionInst.CreateCommand(schemaName + "." + objectName);
            vsCmd.DbCommandInst.CommandType = CommandType.StoredProcedure;
            return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, vsCmd.DbCommandInst);
        }

        /// <summary>
        /// Category: Public Method.
        /// Generate an ALTER procedure DDL statement.  first a DROP then a CREATE
        /// </summary>
        /// <returns></returns>
        public override string GetAlterDDL(IProcedure oldDbObject, IProcedure newDbObject)
        {
            string sSql = null;
            validationErrors = "";
            bool bSPChanged, bSQLBodyChanged;
            bool canSPBeAltered = false;
            string[] diffSPOptions = null;
            string alterDDL = "";
            try
            {
                // Both objects must be StoredProcedure instances; any other IProcedure gives null
                // rather than a script.
                StoredProcedure orig_SP = oldDbObject as StoredProcedure;
                StoredProcedure new_SP = newDbObject as StoredProcedure;
                if (orig_SP == null || new_SP == null)
                {
                    return null;
                }
                bSPChanged = new_SP.isSPDirty(orig_SP);
                bSQLBodyChanged = isSQLBodyDirty(orig_SP, new_SP);
                // The iSeries path only looks at option changes (isSPDirty). The zSeries v8 path
                // also acts on a change to the SQL body alone.
                if (bSPChanged && this is iSeries.ProcedureI)
                {
                    diffSPOptions = ((iSeries.ProcedureI)this).getModifiedSPOptions(orig_SP, new_SP);
                    canSPBeAltered = ((iSeries.ProcedureI)this).isSPAlterOk(diffSPOptions);
                    if (canSPBeAltered)
                    {
                        alterDDL = ((iSeries.ProcedureI)this).getAlterDDL(diffSPOptions, new_SP, orig_SP);
                    }
                    else
                    {
                        ((iSeries.ProcedureI)this).updateMessagePane(diffSPOptions, orig_SP);
                    }
                }
                else if ((bSPChanged || bSQLBodyChanged) && this is zSeries.ProcedureZv8)
                {
                    diffSPOptions = ((zSeries.ProcedureZv8)this).getModifiedSPOptions(orig_SP, new_SP);
                    canSPBeAltered = ((zSeries.ProcedureZv8)this).isSPAlterOk(diffSPOptions);
                    if (canSPBeAltered)
                    {
                        alterDDL = ((zSeries.ProcedureZv8)this).getAlterDDL(diffSPOptions, new_SP, orig_SP);
                        // When option slot 7 or 14 differs, a rebuild statement is appended after
                        // the ALTER so the procedure is rebuilt with the new settings.
                        if ((diffSPOptions[7].Length > 0) || (diffSPOptions[14].Length > 0))
                        {
                            alterDDL += "\r\n" + statementSeparator + "\r\n" + GetCreateBuildUtilityDll(new_SP);
                        }
                    }
                    else
                    {
                        ((zSeries.ProcedureZv8)this).updateMessagePane(diffSPOptions, orig_SP);
                    }
                }
                // sSql starts as null. C# treats null as empty when concatenating, so the first +=
                // needs no initialisation.
                if (bSPChanged || bSQLBodyChanged)
                {
                    if (canSPBeAltered)
                    {
                        // Errors are switched off for the script up to the drop or alter, so a
                        // missing object or a failed alter does not stop the rest of the script.
                        sSql += "\r\n" + statementSeparator + "\r\n";
                        sSql += "-- <ScriptOptions errors= \"off\"/>";
                        sSql += "\r\n" + statementSeparator + "\r\n";
                        sSql += alterDDL;
                        string sqlPrivileges = this.constructAlterPrivilegesSql(orig_SP, new_SP);
                        if ((sqlPrivileges != null) && (sqlPrivileges.Trim().Length > 0))
                        {
                            sSql += sqlPrivileges;
                        }
                        else
                        {
                            sSql += "\r\n" + statementSeparator + "\r\n";
                        }
                    }
                    else
                    {
                        // version and release stay 0 unless the platform is "UW", so the 9.7
                        // branches below are taken only for that platform.
                        int version = 0;
                        int release = 0;
                        sSql += "\r\n" + statementSeparator + "\r\n";
                        sSql += "-- <ScriptOptions errors= \"off\"/>";
                        sSql += "\r\n" + statementSeparator + "\r\n";
                        // Drop-and-recreate order matters: the DROP must come before the CREATE,
                        // with errors turned back on in between.
                        sSql += GetDropDDL(orig_SP);
                        if (this.vsConnection.DataConn.DbPlatformName.Equals("UW"))
                        {
                            UIUtilities.getDBMajorMinorVersion(this.vsConnection.DataConn.ServerVersion, out version, out release);
                            if ((version > 9) || ((version == 9) && (release >= 7)))
                            {
                                // On UW 9.7 and later, isKeepDropDDL decides whether the DROP is
                                // kept. When it is not, everything built so far, including the
                                // errors-off marker, is discarded.
                                if (!((ProcedureLUWv97)this).isKeepDropDDL(orig_SP, new_SP))
                                {
                                    sSql = ""; // isKeepDropDDL sets up sql appropriately
                                }
                            }
                        }
                        // Errors are switched back on, so a failing CREATE is reported.
                        sSql += "-- <ScriptOptions errors= \"on\"/>";
                        sSql += "\r\n" + statementSeparator + "\r\n";
                        // GetCreateDDLForAlter is used only when the major version is exactly 9
                        // with release 7 or higher. Every other server gets the plain CREATE.
                        if (this.vsConnection.DataConn.DbPlatformName.Equals("UW") && version == 9 && release >= 7)
                            sSql += ((ProcedureLUWv9)this).GetCreateDDLForAlter(orig_SP, new_SP);
                        else
                            sSql += (GetCreateDDL(new_SP));
                    }
                }
                else
                {
                    // If neither the options nor the body changed, only the grant/revoke
                    // differences are emitted. With no privilege change the result stays null.
                    string sqlPrivileges = constructAlterPrivilegesSql(orig_SP, new_SP);

                    if ((sqlPrivileges != null) && (sqlPrivileges.Trim().Length > 0))
                    {
                        sSql += "\r\n" + sqlPrivileges;
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.ProcDB2).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(64, 1, e.StackTrace);
                // The exception carries the DDL produced before the failure, and that DDL is
                // appended so the caller still gets a partial script.
                sSql += e.DDL;
            }
            catch (Exception e)
            {
                // Other exceptions are traced and their message recorded in validationErrors, so
                // a script that drops the procedure without creating it again is not returned as
                // valid.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, e.StackTrace); // as full exception could show up to user
                VsaiDB2Trace.FncData(64, 2, e.StackTrace);
                validationErrors += e.Message + "\r\n";
            }
            // validationErrors is reset on entry and filled by constructAlterPrivilegesSql. Any
            // text in it turns the result into a VSCreateDDLException that carries the script
            // built so far.
            if ((validationErrors != null) && (validationErrors.Length != 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, validationErrors);
                VsaiDB2Trace.FncData(64, 3, validationErrors);
                throw new VSCreateDDLException(validationErrors, sSql);
            }
            return sSql;
        }

        /// <summary>
        /// Builds the statement that rebuilds a zSeries v8 procedure from its current XML
        /// definition. The DEBUG keyword is omitted only when option slot 7 is "DISALLOW".
        /// </summary>
        private string GetCreateBuildUtilityDll(StoredProcedure newSP)
        {
            string dllDDL = "";
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(newSP.GetXML());
            string[] spOptions = ((zSeries.ProcedureZv8)this).getSPOptions(xmlDoc);

            if (spOptions[7].Equals("DISALLOW"))
            {
                dllDDL = "ALTER REBUILD PROCEDURE ";
            }
            else
            {
                dllDDL = "ALTER REBUILD DEBUG PROCEDURE ";
            }
            dllDDL = dllDDL + newSP.SchemaName + "." + newSP.Name + "()\r\n";
            dllDDL = dllDDL + " LANGUAGE SQL\r\n";
            dllDDL = dllDDL + newSP.SQLBody;
            dllDDL = dllDDL + ((zSeries.ProcedureZv8)this).GeneateTheWLMEnvScriptOption(newSP);
            return dllDDL;
        }
        /// <summary>
        /// Category: Public Method.
        /// Generate a DDL  statement to put a comment on a procedure
        /// </summary>
        /// <returns>DDL statement to put a commetn on a procedure</returns>
        public override string GetComments(IProcedure dbObject)
        {
            String dllDDL = null;
            try 
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceInfo);
                VsaiDB2Trace.FncEntry(65);
                IProcedure proc = dbObject;
                if (proc == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, "Table object is null ");
                    VsaiDB2Trace.FncData(65, 1, "Table object is null");
                    return null;
                }
                String seperator = null;
                // If the user setting for the separator cannot be read, "@" is used.
                if (!UserSettingsUtil.getStatementSeparator(out seperator))
                {
                    seperator = "@";
                }
                // A null or whitespace-only comment produces no statement, and the method returns
                // null.
                if ((proc.Comment != null) && (proc.Comment.Trim().Length != 0))
                {
                    dllDDL += getCommentForAStoredProcedure(proc, seperator);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, "Error in code generation for comments");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, e.Message);
                VsaiDB2Trace.FncData(65, 2, e.Message);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, dllDDL);
            VsaiDB2Trace.FncData(65, 3, dllDDL);
            VsaiDB2Trace.FncRetcode(65, 0);
            return dllDDL;
        }

        /// <summary>
        /// Category: Public Method.
        /// Compares two objects and generate a DDL  statement to put a comment on a procedure
        /// </summary>
        /// <returns>DDL statement to put a commetn on a procedure</returns>
        public override string GetComments(IProcedure oldDbObject, IProcedure newDbObject)
        {
            String dllDDL = null;
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceInfo);
                VsaiDB2Trace.FncEntry(65);
                
                IProcedure origProc = oldDbObject;
                IProcedure newProc = newDbObject;
                if ((origProc == null) || (newProc == null))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, "Procedure object is null ");
                    VsaiDB2Trace.FncData(65, 4, "Procedure object is null");
                    return null;
                }
                String seperator = null;
                if (!UserSettingsUtil.getStatementSeparator(out seperator))
                {
                    seperator = "@";
                }
                // A COMMENT statement is generated only when the comment differs between the old
                // and new objects. It uses the new object's text.
                if (UIUtilities.IsPropertyChanged(origProc.Comment, newProc.Comment))
                {
                    dllDDL += getCommentForAStoredProcedure(newProc, seperator);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, "Error in code generation for comments");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, e.Message);
                VsaiDB2Trace.FncData(65, 5, e.Message);
            }
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2).TraceError, dllDDL);
            VsaiDB2Trace.FncData(65, 6, dllDDL);
            VsaiDB2Trace.FncRetcode(65, 0);
            return dllDDL;
        }

        /// <summary>
        /// Prefers COMMENT ON SPECIFIC PROCEDURE when a specific name exists. Otherwise it falls
        /// back to the signature form, which needs a RoutineCore. For any other IProcedure the
        /// result is null.
        /// </summary>
        private String getCommentForAStoredProcedure(IProcedure proc, String seperator)
        {
            String dllDDL = null;
            // This returns early only when both arguments are null.
            if ((proc == null) && (seperator == null))
            {
                return dllDDL;
            }
            if ((proc.SpecificName != null) && (proc.SpecificName.Length != 0))
            {
                dllDDL +=
                    "COMMENT ON SPECIFIC PROCEDURE " +
                    SQLIdentifierFormatter.CombineTheNames(proc.SchemaName, proc.SpecificName, null) +
                    " IS '" +
                    SQLIdentifierFormatter.FormatUserComment(proc.Comment) + "'" +
                    "\r\n" + seperator +"\r\n";
            }
            else
            {
                RoutineCore rc = proc as RoutineCore;
                if (rc != null)
                {    
                    dllDDL += "COMMENT ON PROCEDURE " ;
                    // When the schema is empty, the procedure is named by its signature alone,
                    // without a qualifier.
                    if ( rc.SchemaName != null && rc.SchemaName.Length != 0 )
                    {    
                         dllDDL +=  rc.SchemaName + "." ; 
                    }
                    dllDDL +=
                    rc.SignatureForPrivilges +
                    " IS '" +
                    SQLIdentifierFormatter.FormatUserComment(proc.Comment) + "'" +
                    "\r\n" + seperator +"\r\n";           
                }
            }
            return dllDDL;
        }

        /// <summary>
        /// Produces grant/revoke statements for the difference between the old and new privilege
        /// lists. Nothing is produced when the new list is null or empty.
        /// </summary>
        protected String constructAlterPrivilegesSql(StoredProcedure oldsp, StoredProcedure newsp)
        {
            String sql = "";
            DataConn conn = newsp.Parent as DataConn;

            try
            {
                if ((oldsp.ListOfPrivileges != null)
                    && (newsp.ListOfPrivileges != null)
                    && (newsp.ListOfPrivileges.Count > 0))
                {
                    VSPrivilege priv = conn.VsConnInst.PrivilegeRoutineObjectProvider;

                    if (priv != null)
                    {
                        sql +=
                        priv.GetGrantRevokeStatement(oldsp.ListOfPrivileges, newsp.ListOfPrivileges, newsp);
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                // A privilege definition error is recorded in validationErrors rather than thrown
                // here. The caller turns it into an exception after the whole script is built. The
                // DDL that was generated is still returned.
                if ((e.Message != null) && (e.Message.Length != 0))
                {
                    validationErrors +=
                        CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += e.Message + "\r\n";
                    sql += e.DDL;
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2VC_UTIL).TraceError, e.StackTrace);
            }

            return sql;
        }

        /// <summary>
        /// This single-object form grants the privileges listed on newsp without comparing them
        /// with an earlier state.
        /// </summary>
        protected String constructAlterPrivilegesSql(StoredProcedure newsp)
        {
            String sql = "";
            DataConn conn = newsp.Parent as DataConn;

            try
            {
                if ((newsp.ListOfPrivileges != null) && (newsp.ListOfPrivileges.Count > 0))
                {
                    VSPrivilege priv = conn.VsConnInst.PrivilegeRoutineObjectProvider;

                    if (priv != null)
                    {
                        sql +=
                        priv.GetGrantRevokeStatement(newsp.ListOfPrivileges, newsp);
                    }
                }
            }
            catch (VSCreateDDLException e)
            {
                if ((e.Message != null) && (e.Message.Length != 0))
                {
                    validationErrors +=
                        CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += e.Message + "\r\n";
                    sql += e.DDL;
                    VsaiDB2Trace.FncData(66, 1, validationErrors);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2VC_UTIL).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(66, 2, e.StackTrace);
            }

            return sql;
        }

        /// <summary>
        /// Returns the object XML with duplicate PRIVILEGEROUTINE entries merged, so that each
        /// GRANTEE and GRANTEETYPE pair appears once. When there is no privilege node, the XML is
        /// returned unchanged.
        /// </summary>
        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            VsaiDB2Trace.FncEntry(67);
            // get Proc details
            String dstr = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
            XmlDocument dSt = new XmlDocument();
            dSt.LoadXml(dstr);

            // massage Privilege information to eliminate duplicate grantees

            try
            {
                XmlNode privilegeXmlNode = null;
                privilegeXmlNode = dSt.SelectSingleNode("NewDataSet/SP/PRIVILEGEROUTINES");
                String subXmlStr = "";
                if (privilegeXmlNode == null)
                {
                    return dstr;
                }
                subXmlStr = privilegeXmlNode.OuterXml;

                // The merge is done on a separate copy. If anything throws, the original privilege
                // node is left in dSt and the unmerged XML is returned.
                XmlDocument subXmlDoc = new XmlDocument();
                subXmlDoc.LoadXml(subXmlStr);
                XmlNodeList subXmlNodeList;
                subXmlNodeList = subXmlDoc.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");
                int sublength = subXmlNodeList.Count;
                for (int i = 0; i < sublength; i++)
                {
                    string updatedColumnValue;
                    XmlNode aSubXmlNode = subXmlNodeList[i];
                    // Nodes removed as duplicates in earlier iterations have no parent, and this
                    // check skips them.
                    if ((aSubXmlNode == null) || (aSubXmlNode.ParentNode == null))
                    {
                        continue;
                    }
                    XmlNode tmpXmlNodeforSubXmlNode = null;
                    String tmpGranteeofFirstParam = null;
                    String tmpGranteeTypeofFirstParam = null;

                    // get GRANTEE & GRANTEETYPE from node 
                    tmpXmlNodeforSubXmlNode = aSubXmlNode.SelectSingleNode("GRANTEE");
                    if (tmpXmlNodeforSubXmlNode != null)
                    {
                        tmpGranteeofFirstParam = tmpXmlNodeforSubXmlNode.InnerXml;
                    }
                    tmpXmlNodeforSubXmlNode = null;
                    tmpXmlNodeforSubXmlNode = aSubXmlNode.SelectSingleNode("GRANTEETYPE");
                    if (tmpXmlNodeforSubXmlNode != null)
                    {
                        tmpGranteeTypeofFirstParam = tmpXmlNodeforSubXmlNode.InnerXml;
                    }

                    for (int j = i + 1; j < sublength; j++)
                    {
                        String tmpGranteeofSecondParam = null;
                        String tmpGranteeTypeofSecondParam = null;

                        XmlNode tmpNextXmlNode = null;
                        tmpNextXmlNode = subXmlNodeList[j];
                        if (tmpNextXmlNode == null)
                        {
                            continue;
                        }
                        // get GRANTEE & GRANTEETYPE from node 
                        tmpXmlNodeforSubXmlNode = null;
                        tmpXmlNodeforSubXmlNode = tmpNextXmlNode.SelectSingleNode("GRANTEE");
                        if (tmpXmlNodeforSubXmlNode != null)
                        {
                            tmpGranteeofSecondParam = tmpXmlNodeforSubXmlNode.InnerXml;
                        }
                        tmpXmlNodeforSubXmlNode = null;
                        tmpXmlNodeforSubXmlNode = tmpNextXmlNode.SelectSingleNode("GRANTEETYPE");
                        if (tmpXmlNodeforSubXmlNode != null)
                        {
                            tmpGranteeTypeofSecondParam = tmpXmlNodeforSubXmlNode.InnerXml;
                        }

                        // Both GRANTEE and GRANTEETYPE must match. Two entries for the same name
                        // with different grantee types stay separate.
                        if ((tmpGranteeofFirstParam.Equals(tmpGranteeofSecondParam)
                            && (tmpGranteeTypeofFirstParam.Equals(tmpGranteeTypeofSecondParam))))
                        {
                            String orgValueOfFirstNode = null;
                            String orgValueOfSecondNode = null;

                            tmpXmlNodeforSubXmlNode = null;
                            //findout the value of the specified PriVilege
                            tmpXmlNodeforSubXmlNode = aSubXmlNode.SelectSingleNode("Execute".ToUpperInvariant());
                            if (tmpXmlNodeforSubXmlNode != null)
                            {
                                orgValueOfFirstNode = tmpXmlNodeforSubXmlNode.InnerText;
                            }

                            tmpXmlNodeforSubXmlNode = null;
                            //findout the value of the specified PriVilege
                            tmpXmlNodeforSubXmlNode = tmpNextXmlNode.SelectSingleNode("Execute".ToUpperInvariant());
                            // The second node's EXECUTE value is merged into the first one only
                            // when the second node has an EXECUTE element. The duplicate is
                            // removed in either case.
                            if (tmpXmlNodeforSubXmlNode != null)
                            {
                                orgValueOfSecondNode = tmpXmlNodeforSubXmlNode.InnerText;

                                // find the result from the orgValueOfFirstNode and orgValueOfSecondNode and update.
                                processPrivilegeValues(orgValueOfFirstNode, orgValueOfSecondNode, out updatedColumnValue);

                                // Update the value of the first Node
                                aSubXmlNode.SelectSingleNode("Execute".ToUpperInvariant()).InnerText = updatedColumnValue;
                            }
                            // remove the tmpNextXmlNode with the same set of GRANTEE and GRANTEETYPE since we already
                            // used the privilege purmission to update the first node
                            tmpNextXmlNode.ParentNode.RemoveChild(tmpNextXmlNode);
                        }
                    }
                }

                // discard orginal priviledge outer xml as we set up a new
                privilegeXmlNode.ParentNode.RemoveChild(privilegeXmlNode);
                // The merged node is appended as the last child of SP, so its position changes
                // from the original.
                XmlNode vb = dSt.ImportNode(subXmlDoc.DocumentElement, true);
                XmlNode proc = dSt.DocumentElement.SelectSingleNode("SP");
                if (proc != null)
                {
                    proc.AppendChild(vb);
                }
            } // end try
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2VC_UTIL).TraceError, "Error in massaging xml for duplicates for Privileges in VSProcDB2 ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProcDB2VC_UTIL).TraceError, e.Message);
                VsaiDB2Trace.FncData(67, 1, e.Message);
            }
            VsaiDB2Trace.FncData(67, 1, dSt.OuterXml);
            VsaiDB2Trace.FncRetcode(67, 0);

            return dSt.OuterXml;
        }

        /// <summary>
        /// Merges two privilege flags, keeping the stronger one. G outranks Y. Examples: ("Y","G")
        /// gives "G", ("G","N") gives "G", ("N","Y") gives "Y". Equal values, compared without
        /// regard to case, keep origValue as written. Both values must be non-null.
        /// </summary>
        public void processPrivilegeValues(
            string origValue,
            string availValue,
            out string value)
        {
            if (origValue.ToUpperInvariant().Equals(availValue.ToUpperInvariant()) == true)
            {
                value = origValue;
            }
            else if (origValue.ToUpperInvariant().Equals("G"))
            {
                value = "G";
            }
            else if (origValue.ToUpperInvariant().Equals("Y"))
            {
                if (availValue.ToUpperInvariant().Equals("G"))
                {
                    value = "G";
                }
                else
                {
                    value = "Y";
                }
            }
            else
            {
                // If origValue is neither G nor Y, availValue wins whatever it holds.
                value = availValue;
            }
        }

        // Applicable only when vscmd is derived from Object Browser
        public override DataSet DeriveResultSetsDS(string schemaName, string uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0)
                || (uniqueName == null) || (uniqueName.Length == 0))
            {
                throw new ArgumentException("DeriveResultSets");
            }
            DataSet ds = null;
            // Cached result sets are used when present. Only an empty cache makes the procedure
            // run to derive them.
            String xDs = this.GetRoutineResultSets(schemaName, uniqueName);
            if ((xDs == null) || (xDs.Length == 0))
            {
                // This static flag is cleared before GetDeriveResultSetRoutineCmd so that a value
                // set by that call can be recognised. It is cleared again after the dialog so the
                // next call starts clean.
                VSProc.invokeEDMProcInParamDlg = false;
                VSCommand vsCmd = this.GetDeriveResultSetRoutineCmd(schemaName, uniqueName);
                if (vsCmd == null)
                {
#pragma warning  disable 0618
                    throw new VSProviderException("GetDeriveResultSetRoutineCmd failed");
#pragma warning restore 0618
                }
                if (VSProc.invokeEDMProcInParamDlg)
                {
                    EDMProcedureInputParamDlg epi = new EDMProcedureInputParamDlg(
                        ProcParamDataView.MODE.Execute,
                        VsConnectionInst,
                        schemaName,
                        uniqueName,
                        vsCmd);
                    epi.ShowDialog();
                    // Pending UI messages are processed after the modal input dialog closes,
                    // before the procedure is run.
                    Application.DoEvents();
                    VSProc.invokeEDMProcInParamDlg = false;
                    epi.Dispose();
                }
                ds = this.deriveRs(schemaName, uniqueName, vsCmd);
                xDs = ds.GetXml();
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(xDs);
                // The derived result is cached only when it has at least one table. An empty
                // derivation is not stored, so the next call tries again.
                if (xDoc.DocumentElement.ChildNodes.Count != 0)
                {
                    this.SetRoutineResultSets(schemaName, uniqueName, xDs);
                }
                // The result is read back from the cache, so both branches return the same table
                // shape. When nothing was cached, the DataSet from deriveRs is returned.
                xDs = this.GetRoutineResultSets(schemaName, uniqueName);
                if ((xDs != null) && (xDs.Length != 0))
                {
                    DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(xDs);
                    if (dt.DataSet != null)
                    {
                        ds = dt.DataSet;
                    }
                    else
                    {
                        ds = new DataSet();
                        ds.Tables.Add(dt);
                    }
                    // The MODULENAME column is added to match the cached form in the branch below.
                    VSProc.addVSDataTableItem(dt, "MODULENAME");
                }
            }
            else
            {
                if ((xDs != null) && (xDs.Length != 0))
                {
                    DataTable dt = VSProviderUtil.GetVSDataTableFromXmlStr(xDs);
                    if (dt.DataSet != null)
                    {
                        ds = dt.DataSet;
                    }
                    else
                    {
                        ds = new DataSet();
                        ds.Tables.Add(dt);
                    }
                    VSProc.addVSDataTableItem(dt, "MODULENAME");
                }
            }
            return ds;
        }

        // Applicable only when vscmd is derived from Object Editor
        // Outs VSCommand created
        public override DataSet DeriveResultSetsDS(string schemaName, string uniqueName, VSCommand vsCmd)
        {
            // This overload always overwrites the cached result sets, even with an empty DataSet.
            DataSet ds = this.deriveRs(schemaName, uniqueName, vsCmd);
            String xDs = ds.GetXml();
            this.SetRoutineResultSets(schemaName, uniqueName, xDs);
            return ds;
        }

        private DataSet deriveRs(string schemaName, string specificName, VSCommand vsCmd)
        {
            VsaiDB2Trace.FncEntry(68);
            if ((schemaName == null) || (schemaName.Length == 0)
            || (specificName == null) || (specificName.Length == 0)
            || (vsCmd == null))
            {
                throw new ArgumentException("DeriveResultSets");
            }

            // Below code is fix for a hack to send down routine for implementation which
            // needs to be overlooked till we support modules properly. Basically when a
            // routine is in a module, SPECIFICNAME is packaged as schemaName.UNIQUE_ROUTINE_NAME
            // When there is no module, SPECIFICNAME is simple UNIQUE_ROUTINE_NAME. When we process
            // an invokation for routine inside a module, we need to strip schemaName.UNIQUE_ROUTINE_NAME
            // to get schemaName and UNIQUE_ROUTINE_NAME seperately.
            { // block written to avoid the clash with compiler generated temporary scope-0 variable s
                // A schema of the form "X.IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504" is reduced
                // to "X". Other dotted schemas are passed on unchanged.
                String[] s = schemaName.Split('.');
                String rRk = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";
                if ((s.Length > 1) && (rRk.Equals(s[1])))
                {
                    schemaName = s[0];
                }
            }
            schemaName = schemaName.Trim();
            specificName = specificName.Trim();

            DataSet ds = null;
            try
            {
                ds = vsCmd.DeriveResultSets();
                foreach (DataTable dt in ds.Tables)
                {
                    // Each result table gets the owning procedure, its result set name and the
                    // native DB2 type name, so rows from different result sets can be told apart
                    // later.
                    dt.Columns.Add(new DataColumn("PROCSCHEMA", typeof(System.String)));
                    dt.Columns.Add(new DataColumn("SPECIFICNAME", typeof(System.String)));
                    dt.Columns.Add(new DataColumn("RSName", typeof(System.String)));
                    dt.Columns.Add(new DataColumn("NativeDB2Type", typeof(System.String)));

                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["PROCSCHEMA"] = schemaName;
                        dr["SPECIFICNAME"] = specificName;
                        dr["RSName"] = dt.TableName;
                        // ProviderType must hold a DB2Type enum name. Any other value throws, and
                        // that sends the whole derivation to the fallback below.
                        DB2Type db2Type = (DB2Type)Enum.Parse(typeof(DB2Type), dr["ProviderType"].ToString());
                        dr["NativeDB2Type"] = vsConnection.VsDataTypeInst._GetDB2TypeFromIBMDataDB2DtypeEnum(db2Type);
                    }
                }
                cleanUpDatasetForMsBug(ref ds);
            }
            catch (Exception e)
            {
                try
                {
                #region Log error message into trace!
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROC).TraceInfo, "Error discovering result set. Now trying to open UI" + e.Message);
                    VsaiDB2Trace.FncData(68, 1, "Error discovering result set. Now trying to open UI " + e.Message);
                    #endregion Log error message into trace!
                    // create a dummy table to populate the parameters grid as OUT type
                    DataTable dtable = new DataTable("");
                    DataColumnCollection c = dtable.Columns;
                    c.Add(new DataColumn("Name", typeof(System.String)));
                    c.Add(new DataColumn("Schema", typeof(System.String)));
                    c.Add(new DataColumn("Routine", typeof(System.String)));
                    // see if Provider wants to discover the routine again to eliminate duplicate connections
                    String XmlDBConn = this.VsConnectionInst.DataConn.ConnectionName;
                    // If the connection is found in the cache under another name, this connection
                    // is renamed to match, so no second connection is opened.
                    bool providerLdDSFromVSEDcache = VSServiceProvider.FixConnNameInVSCache(
                        this.VsConnectionInst.DataConn.ConnString,
                        this.VsConnectionInst.DataConn.InvariantName,
                        out XmlDBConn);
                    if (providerLdDSFromVSEDcache)
                    {
                        this.VsConnectionInst.DataConn.ConnectionName = XmlDBConn;
                    }
                    
                    VSProc xmlProc = this.VsConnectionInst.ProceduresFolderProvider;
                    string xmlDBStrings = this.VsConnectionInst.GetXml();
                    String xmlSPStrings = "";
                    VSCommand vsCmdTemp = this.VsConnectionInst.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, specificName);
                    ds = new DataSet();
                    try
                    {
                        ds = this.getResultSetDefDataset(this.VsConnectionInst, schemaName, specificName);
                        cleanUpDatasetForMsBug(ref ds);
                    }
                    catch {}
                    xmlSPStrings = xmlProc.GetXmlDbObjectDetails(schemaName, specificName);
                    StoredProcedure _newSP = new StoredProcedure(this.VsConnectionInst.DataConn);
                    _newSP.SetXML(xmlSPStrings);
                    String connName = _newSP.Name;
                    ResultsetDefdlg resultDlg = null;
                    resultDlg = new IBM.Data.Tools.Widgets.ResultsetDefdlg();
                    resultDlg.Initialize(ds, vsCmdTemp, schemaName, connName, specificName, this.VsConnectionInst, xmlDBStrings);
                    resultDlg.StartPosition = FormStartPosition.CenterScreen;
                    resultDlg.Dispose();
                }
                catch(Exception e1)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROC).TraceInfo, "Error showing result set definition UI" + e1.Message);
                    VsaiDB2Trace.FncData(68, 2, "Error showing result set definition UI" + e1.Message);
                }
            }
            VsaiDB2Trace.FncRetcode(68, 0);
            return ds;
        }

        /// <summary>
        /// The original body is first reduced with LocateSPBody and then compared with the current
        /// body as is, with case-sensitive matching. A body that is null on one side only counts as
        /// changed. Two null or two empty bodies count as unchanged.
        /// </summary>
        public bool isSQLBodyDirty(StoredProcedure orig_SP, StoredProcedure cur_SP)
        {
            if (cur_SP == null || orig_SP == null)
                return false;
            // this should not happen but db2 product team has found some cases!
            // where routines would have no sql body
            if ((orig_SP.SQLBody == null && cur_SP.SQLBody == null)
                || (orig_SP.SQLBody != null && cur_SP.SQLBody != null
                    && orig_SP.SQLBody.Length == 0 && cur_SP.SQLBody.Length == 0))
                return false;
            string sqlbodyForOrigSP = "";
            if ((orig_SP.SQLBody != null) && (cur_SP.SQLBody != null))
            {
                sqlbodyForOrigSP = IBMVSDesignerUtilities.LocateSPBody(orig_SP.SQLBody);

                if (string.Compare(sqlbodyForOrigSP, cur_SP.SQLBody, false) == 0)
                    return false;
                return true;
            }
            return true;
        }

        /// <summary>
        /// The parameter must be a DB2Parameter, or the cast throws. VarBinary, Blob, Clob,
        /// LongVarBinary and LongVarChar count as large. Other types, Xml included, do not.
        /// </summary>
        public override bool IsLarge(DbParameter parameter)
        {
            DB2Parameter parm = (DB2Parameter)parameter;
            if (parm.DB2Type == DB2Type.VarBinary
                || parm.DB2Type == DB2Type.Blob
                || parm.DB2Type == DB2Type.Clob
                || parm.DB2Type == DB2Type.LongVarBinary
                || parm.DB2Type == DB2Type.LongVarChar)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A parameter is treated as XML when either its generic DbType or its DB2-specific type
        /// says Xml.
        /// </summary>
        public override bool IsXml(DbParameter parameter)
        {
            DB2Parameter parm = (DB2Parameter)parameter;
            if (parm.DbType == DbType.Xml
                || parm.DB2Type == DB2Type.Xml)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
    #endregion Class definition
}
