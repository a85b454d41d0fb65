using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using IBM.Data.DB2;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;

using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;


using IBM.Data.Tools.Property;


using EnvDTE;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    public class VSFuncDB2 : VSFunc
    {
        /// <summary>
        /// Errors from one script build collect here. GetCreateDDL and GetAlterDDL reset it at the
        /// start. Because it is an instance field, concurrent builds on one instance would share
        /// it.
        /// </summary>
        string validationErrors = "";

        public VSFuncDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new UDFParamPropertiesDB2(VsConnectionInst);
        }

        public override UIPropertyClass CreateUIScalarRtnTypePropertyInst()
        {
            // Every Create method stores its result in the same UIParamPropertiesInst field, so
            // each call replaces the previous instance.
            UIParamPropertiesInst = new ScalarUDFReturnTypePropertiesDB2(VsConnectionInst);
            return UIParamPropertiesInst;

        }

        public override UIPropertyClass CreateUITableRtnTypePropertyInst()
        {
            UIParamPropertiesInst = new TableUDFReturnTypePropertiesDB2(VsConnectionInst);
            return UIParamPropertiesInst;

        }

        public override UIPropertyClass CreateUIColumnPropertyInst()
        {
            UIParamPropertiesInst = new OLEDBTblFnColumnPropertiesDB2(VsConnectionInst);
            return UIParamPropertiesInst;
        }

        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null)
            {
                throw new ArgumentException("customizeVSDataTable");
            }

            base.customizeVSDataTableDetails(ref dt);

            // The column is added when absent, so the loop below can always fill display names.
            if (dt.Columns["PARMNAME"] == null)
            {
                dt.Columns.Add("PARMNAME");
            }

            if (dt.Columns["PARMNAME"] != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["PARMNAME"].ToString().Trim().Length == 0)
                    {
                        // Parameters without a name are shown as their type in angle brackets. An
                        // unnamed INTEGER parameter, for example, appears as <INTEGER>.
                        dr["PARMNAME"] = "<" + dr["TYPENAME"].ToString().Trim() + ">";
                    }
                }
            }
        }

        public override bool DeployMSWebService(string schemaName, string objectName, string specificname, string type)
        {
            VSCommand vsCommand = null;

            // "T" selects the table-function run command. Any other value is treated as scalar.
            if (type == "T")
                vsCommand = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, specificname, objectName);
            else
                vsCommand = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, specificname, objectName);

            // The run command built above is handed to the deploy call, so the function must exist
            // on the server.
            return VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, vsCommand.DbCommandInst);
        }

        public override bool DeployIBMWebService(string schemaName, string objectName, string specificname, string type)
        {
            VSCommand vsCommand = null;

            // As DeployMSWebService: the specific name finds the function's parameters.
            if (type == "T")
                vsCommand = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdTableUDF(schemaName, specificname, objectName);
            else
                vsCommand = VsConnectionInst.FuncFolderProvider.GetRunRoutineCmdScalarUDF(schemaName, specificname, objectName);

            return VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, vsCommand.DbCommandInst);
        }

        public bool isSQLBodyDirty(Function orig_FN, Function cur_FN)
        {
            bool isBodyDirty = false;

            DataConn dbc = (orig_FN != null) ? orig_FN.Parent as DataConn : null;
            // On OS390 and AS400 the stored body is trimmed to start at RETURN or at an earlier
            // comment, and orig_FN itself is changed. This runs before the null checks below.
            if((dbc != null) && (orig_FN.SQLBody != null) && ((dbc.DbPlatformName.ToUpperInvariant() == "OS390") || (dbc.DbPlatformName.ToUpperInvariant() == "AS400")))
                orig_FN.SQLBody = getSqlBody(orig_FN.SQLBody);
            
            if (cur_FN == null || orig_FN == null)
                return isBodyDirty;

            // Two null bodies, or two empty ones, count as unchanged.
            if (((orig_FN.SQLBody == null) && (cur_FN.SQLBody == null)) ||
                ((orig_FN.SQLBody != null) && (cur_FN.SQLBody != null) && (orig_FN.SQLBody.Length == 0) && (cur_FN.SQLBody.Length == 0)))
                return isBodyDirty;
            
            string tmpOriginalBody = "";

            if ((orig_FN.SQLBody != null) && (cur_FN.SQLBody != null))
            {          
                 // Only the located body part of the original is compared. The comparison is
                 // case-sensitive, so a change in letter case alone marks the body dirty.
                 tmpOriginalBody = IBMVSDesignerUtilities.LocateSPBody(orig_FN.SQLBody);
                if (String.Compare(tmpOriginalBody, cur_FN.SQLBody, false) == 0)
                    isBodyDirty = false;
                else
                    isBodyDirty = true;
            }
            else
            {
                // Only one body is null, so they differ.
                isBodyDirty = true;         
            }

            return isBodyDirty;
        }

        private string getSqlBody(string body)
        {
            string upperBody = body.ToUpperInvariant();
            // Keeps the body from the first "--" comment when that comment comes before the first
            // "RETURN ", so a leading comment is not cut off. Otherwise it keeps the body from
            // RETURN onward. The search is case-insensitive because it runs on the upper-cased
            // copy, but indexes are applied to the original text.
            int retIndex = upperBody.IndexOf("RETURN ");
            int rIndex = upperBody.IndexOf("--");
            if (rIndex != -1 && retIndex > rIndex)
                return body.Substring(rIndex);
            else if (retIndex != -1)
                return body.Substring(retIndex);
            else
                return body;
        }

        /**
         * Gets the create DDL script for a function
         **/
        public override string GetCreateDDL(IFunction dbObject)
        {
            validationErrors = "";
            string DDL = "";

            OleDbFunction oledbFn = dbObject as OleDbFunction;    
            WebServiceFunction webServiceFn = dbObject as WebServiceFunction;
            Function Fn = dbObject as Function;

            if (oledbFn != null)
            {
                DataConn dc = oledbFn.Parent as DataConn;
                String schemaName = oledbFn.SchemaName;

                // The schema qualifier, with its trailing dot, is used only in the SPECIFIC
                // clause. CREATE and COMMENT use the bare name.
                if ((schemaName != null) && (schemaName.Trim().Length != 0))
                    schemaName = schemaName + ".";

                if (!(StringUtil.bIsStringValid(oledbFn.Name)))
                {
                    validationErrors += CNLS.loadString("OLEDB_FN_VALID_MISSING_NAME") + "\r\n";
                }

                DDL = "CREATE FUNCTION " + oledbFn.Name + " ()\r\n";
                // An external name that is empty or ends in '!' is reported as having no provider.
                if ((oledbFn.m_externalName == null) || (oledbFn.m_externalName.Length == 0) || (oledbFn.m_externalName.EndsWith("!")))
                {
                    validationErrors += CNLS.loadString("OLEDB_FN_VALID_MISSING_Provider") + "\r\n";
                }
                if (oledbFn.m_externalName != null && oledbFn.m_externalName.Length > 0)
                {
                    int firstIndex = oledbFn.m_externalName.IndexOf('!');
                    int secondIndex = oledbFn.m_externalName.LastIndexOf('!');
                    // Adjacent first and last '!' characters, as in "x!!", mean the part between
                    // the two markers is empty. This is reported as missing source data.
                    if (firstIndex == secondIndex - 1)
                    {
                        validationErrors += CNLS.loadString("OLEDB_FN_VALID_MISSING_SRCDATA") + "\r\n";
                    }
                }
                else
                {
                    validationErrors += CNLS.loadString("OLEDB_FN_VALID_MISSING_SRCDATA") + "\r\n";
}

                if (((oledbFn.m_returnsClause == null) || (oledbFn.m_returnsClause.Length == 0)))
                {
                    validationErrors += CNLS.loadString("OLEDB_FN_VALID_NO_COL_SEL") + "\r\n";
                }
                else
                {
                    bool flag = false;
                    int x = 0;
                    // Scans the returns clause one quoted column name at a time. x is the closing
                    // quote of a name, and the character two places after it, past the single
                    // space, should begin a data type. A ',' or ')' there means the column has no
                    // type. For example, in "A" INTEGER, "B", the check after "B" finds ','. Each
                    // pass moves i to one past the next quote after x. The loop ends when IndexOf
                    // returns -1, which makes i zero, or after the first error is reported.
                    for (int i = 1; i < oledbFn.m_returnsClause.Length && flag == false && i > 0; i = oledbFn.m_returnsClause.IndexOf('"', x + 1) + 1)
                    {
                        flag = true;
                        x = oledbFn.m_returnsClause.IndexOf('"', i);


                        // Substring(x + 2, 1) needs at least two characters after the closing
                        // quote. A clause that ends right at a quote makes this call throw.
                        if (oledbFn.m_returnsClause.Substring(x + 2, 1).Equals(","))
                        {
                            validationErrors += CNLS.loadString("USER_ERROR_COLUMN_DATATYPE") + "\r\n";
                        }
                        else if (oledbFn.m_returnsClause.Substring(x + 2, 1).Equals(")"))
                        {
                            validationErrors += CNLS.loadString("USER_ERROR_COLUMN_DATATYPE") + "\r\n";
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                }

                DDL += "RETURNS TABLE( " + oledbFn.m_returnsClause + "\r\n";

                DDL += "LANGUAGE " + oledbFn.m_language + "\r\n";

                if ((oledbFn.m_specificName != null) && (oledbFn.m_specificName.Length != 0))
                {
                    DDL += "SPECIFIC " + schemaName + oledbFn.m_specificName + "\r\n";
                }

                DDL += "EXTERNAL NAME " + oledbFn.m_externalName + "\r\n";

                // Separators are written even when the section they close is empty, so the script
                // always has the same number of statement slots.
                DDL += "\r\n" + Core.StatementSeparator + "\r\n";

                if ((oledbFn.Comment != null) && (oledbFn.Comment.Length != 0))
                {
                    DDL += "COMMENT ON FUNCTION " + oledbFn.Name + " IS '" + SQLIdentifierFormatter.FormatUserComment(oledbFn.Comment) + "'\r\n";
                }
                DDL += "\r\n" + Core.StatementSeparator + "\r\n";

                if ((oledbFn.m_oleFnViewSQL != null) && (oledbFn.m_oleFnViewSQL.Length != 0))
                {
                    // A carriage return at index 12 means nothing follows the fixed 12-character
                    // lead-in, so the view name is missing. The string must be at least 13
                    // characters long for this check.
                    string viewnull = oledbFn.m_oleFnViewSQL.Substring(12, 1);
                    if (viewnull.Equals("\r"))
                    {
                        validationErrors += CNLS.loadString("OLEDB_FN_MISSING_VIEW_NAME") + "\r\n";
                    }
                    DDL += oledbFn.m_oleFnViewSQL + "\r\n";
                }

                DDL += Core.StatementSeparator + "\r\n";

                if ((oledbFn.m_oleFnViewComment != null) && (oledbFn.m_oleFnViewComment.Length != 0))
                {
                    DDL += oledbFn.m_oleFnViewComment + "\r\n";
                }

                DDL += Core.StatementSeparator + "\r\n";

                if ((oledbFn.m_oleFnTblSQL != null) && (oledbFn.m_oleFnTblSQL.Length != 0))
                {
                    // The same check as for the view, but the lead-in is 13 characters long, so
                    // index 13 is tested.
                    string tablenull = oledbFn.m_oleFnTblSQL.Substring(13, 1);
                    if (tablenull.Equals("\r"))
                    {
                        validationErrors += CNLS.loadString("OLEDB_FN_MISSING_TABLE_NAME") + "\r\n";
                    }
                    DDL += oledbFn.m_oleFnTblSQL + "\r\n";
                }

                DDL += Core.StatementSeparator + "\r\n";

                if ((oledbFn.m_oleFnTblComment != null) && (oledbFn.m_oleFnTblComment.Length != 0))
                {
                    DDL += oledbFn.m_oleFnTblComment;
                }

                // Grant and revoke statements come last so they apply to the function created
                // above.
                string DB2GrantRevokeStm2 = generateGrantRevokeStatement_ForPrivileges(dc, oledbFn);
                if (StringUtil.bIsStringValid(DB2GrantRevokeStm2))
                {
                    DDL += DB2GrantRevokeStm2;
                    DDL += "\r\n" + Core.StatementSeparator;
                }
                // Errors are raised only after the whole script is built, so the exception carries
                // both the messages and the full DDL.
                if (( validationErrors != null && validationErrors.Length != 0))
                {
                    IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_DELIVERED_ROUTINES).TraceError, validationErrors);
                    VsaiDB2Trace.FncData(44, 1, validationErrors);
                    throw new VSCreateDDLException(validationErrors, DDL);
                }
            }
            else if (webServiceFn != null)
            {
                DataConn dc = webServiceFn.Parent as DataConn;
                String schemaName = webServiceFn.SchemaName;

                if ((schemaName != null) && (schemaName.Trim().Length != 0))
                    schemaName = schemaName + ".";

                if (!(StringUtil.bIsStringValid(webServiceFn.Name)))
                {
                    validationErrors += CNLS.loadString("OLEDB_FN_VALID_MISSING_NAME") + "\r\n";
                }

                DDL = "CREATE FUNCTION " + webServiceFn.Name + " (\r\n";

                string gty = null;
                if (webServiceFn.ParamNames.Count != 0)
                {
                    foreach (string parmName in webServiceFn.ParamNames)
                    {
                        string typeString = null;
                        if (webServiceFn.ParamNameDbTypeList.TryGetValue(parmName, out typeString))
                        {
                            // typeString is overwritten, so every parameter is declared
                            // CHARACTER(100) whatever type was stored. The check below is then
                            // always true.
                            typeString = "CHARACTER";
                            gty += parmName + " CHARACTER";
                            if ((String.Compare(typeString, "varchar", true) == 0) || (String.Compare(typeString, "CHARACTER", true) == 0))
                            {
                                gty += "(100)";
                            }
                            gty += ",\r\n";
                        }
                    }
                    // Drops the ",\r\n" (three characters) left by the last parameter. This
                    // assumes at least one parameter name had an entry in ParamNameDbTypeList,
                    // because otherwise gty is still null.
                    DDL += gty.Substring(0, gty.Length - 3);
                }
                DDL += ")";

                if ((webServiceFn.WsdlName == null) || (webServiceFn.WsdlName.Length == 0))
                {
                    validationErrors += CNLS.loadString("wsFuncSaveProblem1") + "\r\n";
                }

            // only scalar functions supported for web services.
                       DDL += " \r\nRETURNS  CLOB (4000) \r\n";
            
                // Without a specific name, the function name is used, without a schema qualifier.
                if ((webServiceFn.m_specificName != null) && (webServiceFn.m_specificName.Length != 0))
                {
                    DDL += "SPECIFIC " + schemaName + webServiceFn.m_specificName + "\r\n";
                }

                else
                    DDL += "SPECIFIC " + webServiceFn.Name + "\r\n";

                if ((webServiceFn.m_externalName != null) && (webServiceFn.m_externalName.Length != 0))
                {
                    DDL += "EXTERNAL NAME " + webServiceFn.m_externalName + "\r\n";
                }

                // The body calls db2xml.SOAPHTTPC. The arguments are the consumer's protocol
                // description, then the action URI built from the operation name, then the SOAP
                // envelope literal.
                DDL += " F1: BEGIN ATOMIC\r\n";
                DDL += "return select db2xml.SOAPHTTPC('" + dc.VsConnInst.IBMWebServiceConsumer.ProtocolDescription +  "'\r\n";

                // Both branches add the comma that separates the first argument from the action
                // URI.
                if (webServiceFn.ParamNames != null && webServiceFn.ParamNames.Count != 0)
                {
                    DDL += ",";
                }
                else
                {
                    DDL += ",";
                }

                string soapFmt = null;
                string parsedVal = null;
                string soapAction = "'<soap12:Envelope ";
                string soapNs1 = " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"";
                string soapNs2 = " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"";
                string soapNs3 = " xmlns:soap12=\"http://www.w3.org/2003/05/soap-envelope\">";
                // The operation's element and its action are in the WSDL's namespace.
                string wsNamespace = dc.VsConnInst.IBMWebServiceConsumer.InpNamspace ?? "";
                string soapBody = " <soap12:Body>"
                                + "<Select xmlns=\"" + wsNamespace + "\">";
                string soapRt = " <rt>VARCHAR</rt>";
                string soapEnd = " </Select></soap12:Body></soap12:Envelope>'";

                // The operation name replaces the literal Select in both the opening and closing
                // element tags, so the two tags stay matched.
                soapBody = soapBody.Replace("Select", webServiceFn.OperationName);
                soapEnd = soapEnd.Replace("Select", webServiceFn.OperationName);



                DDL += "'" + (wsNamespace.Length == 0 || wsNamespace.EndsWith("/") ? wsNamespace : wsNamespace + "/") + webServiceFn.OperationName + "',";

                soapFmt = soapAction + soapNs1 + soapNs2 + soapNs3 + soapBody + soapRt + soapEnd;

                string dataTypeString = null;
                string wsdlTypeString = null;
                if (webServiceFn.ParamNames != null && webServiceFn.ParamNames.Count != 0)
                {
                    foreach (string parmName in webServiceFn.ParamNames)
                    {
                        dataTypeString = null;
                        wsdlTypeString = null;
                        webServiceFn.ParamNameWsdlTypeList.TryGetValue(parmName, out wsdlTypeString);
                        if (webServiceFn.ParamNameDbTypeList.TryGetValue(parmName, out dataTypeString))
                        {
                            parsedVal += "|| '<" + parmName + ">' || TRIM(L ' ' From " + parmName + ")|| '</" + parmName + ">'";
                            // gty is reassigned here but is not read again after this point.
                            gty = parmName + " " + parmName + ",";
                        }
                    }
                    if (parsedVal != null)
                    {
                        // parsedVal begins with "|| '" and ends with "'". The first two cuts
                        // remove "|| " and the opening quote, and the third removes the closing
                        // quote. This lets the fragment sit inside the quoted envelope literal.
                        // For parameter P, "|| '<P>' || TRIM(L ' ' From P)|| '</P>'" becomes "<P>'
                        // || TRIM(L ' ' From P)|| '</P>", and the envelope's own quotes close it
                        // on both sides.
                        parsedVal = parsedVal.Substring(3, parsedVal.Length - 3);
                        parsedVal = parsedVal.Substring(1, parsedVal.Length - 1);
                        parsedVal = parsedVal.Substring(0, parsedVal.Length - 1);
                    }
                    // The <rt>VARCHAR</rt> placeholder is replaced by the per-parameter XML. If no
                    // parameter had a type entry, parsedVal is still null here, and Replace with
                    // null deletes the placeholder.
                    soapFmt = soapFmt.Replace("<rt>VARCHAR</rt>", parsedVal);


                    DDL += soapFmt;
                }
                else
                {
                    // Without parameters, the placeholder is removed and the body element is left
                    // empty.
                    soapFmt = soapFmt.Replace("<rt>VARCHAR</rt>", "");
                    DDL += soapFmt;
                }

                DDL += ") ";
                // The call selects from sysibm.sysdummy1, a one-row table, so the function returns
                // exactly one value.
                DDL += "from sysibm.sysdummy1;\r\n END \r\n";

                DDL += "\r\n" + Core.StatementSeparator + "\r\n";

                if ((webServiceFn.Comment != null) && (webServiceFn.Comment.Length != 0))
                {
                    DDL += "COMMENT ON FUNCTION " + webServiceFn.Name + " IS '" + SQLIdentifierFormatter.FormatUserComment(webServiceFn.Comment) + "'\r\n";
                }

                DDL += "\r\n" + Core.StatementSeparator + "\r\n";


                string DB2GrantRevokeStm2 = generateGrantRevokeStatement_ForPrivileges(dc, webServiceFn);
                if (StringUtil.bIsStringValid(DB2GrantRevokeStm2))
                {
                    DDL += DB2GrantRevokeStm2;
                    DDL += "\r\n" + Core.StatementSeparator;
                }
                if (( validationErrors != null && validationErrors.Length != 0))
                {
                    IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_DELIVERED_ROUTINES).TraceError, validationErrors);
                    VsaiDB2Trace.FncData(44, 2, validationErrors);
                    throw new VSCreateDDLException(validationErrors, DDL);
                }
            }
            else
            {
                DataConn dc = Fn.Parent as DataConn;
                if (!(StringUtil.bIsStringValid(Fn.Name)))
                {
                    validationErrors += CNLS.loadString("OLEDB_FN_VALID_MISSING_NAME") + "\r\n";
                }

                string tempSignature = "";
                // GetSignature returns the signature text and reports problems through the ref
                // argument. Those problems are appended to the errors.
                string tempSignature1 = Fn.GetSignature(dc.VsConnInst, out tempSignature);
                if ((tempSignature != null) && (tempSignature.Length != 0))
                    validationErrors += tempSignature;

                string schemaName = Fn.SchemaName;

                if ((schemaName != null) && (schemaName.Trim().Length != 0))
                    schemaName = schemaName + ".";

                DDL = "CREATE FUNCTION " + tempSignature1 + "\r\n";

                string tempReturnType = "";
                string tempReturnType2 = Fn.GetReturnType(dc.VsConnInst, out tempReturnType);
                string ReturnsMsgParmName = CNLS.loadString("USER_ERROR_PARAM_NAME") + "\r\n";

                // The missing-parameter-name message is dropped for scalar functions. For table
                // functions it is replaced by the return-type message.
                if (tempReturnType.Equals(ReturnsMsgParmName) && Fn.m_outputType.Equals("Scalar"))
                    tempReturnType = "";
                else if (tempReturnType.Equals(ReturnsMsgParmName) && Fn.m_outputType.Equals("Table"))
                    tempReturnType = CNLS.loadString("USER_ERROR_RTNTYPE_NAME");
                
                if (tempReturnType != null && tempReturnType.Length != 0)
                {
                    validationErrors += tempReturnType;
                }
                // A null return type records an error, and no RETURNS clause is written.
                if (tempReturnType2 == null)
                    validationErrors += CNLS.loadString("FD_USER_ERROR_NO_RTNTYPES") + "\r\n";

                else if (Fn.m_outputType.Equals("Scalar"))
                {
                    // The scalar return text starts with a leading token followed by the type.
                    // When the timestamp-with-time-zone type name appears in the text, everything
                    // before that name is removed. In every other case the cut is made at the
                    // first space.
                    if (tempReturnType2.IndexOf(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) > -1)
                    {
                        tempReturnType2 = tempReturnType2.Remove(0, tempReturnType2.IndexOf(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE));
                    }
                    else
                        tempReturnType2 = tempReturnType2.Remove(0, tempReturnType2.IndexOf(" ") + 1);

                    DDL += "RETURNS " + tempReturnType2.Trim() + "\r\n";
                    // m_returnsClause is rewritten as a side effect of building the script, so the
                    // object changes each time DDL is generated.
                    Fn.m_returnsClause = "RETURNS " + tempReturnType2.Trim();
                }

                else
                {
                    DDL += "RETURNS TABLE ( " + tempReturnType2 + ")\r\n";
                    Fn.m_returnsClause = "RETURNS TABLE ( " + tempReturnType2 + ")";
                }

                if (Fn.m_language != null && Fn.m_language.Length != 0)
                {
                    DDL += "LANGUAGE " + Fn.m_language + "\r\n";
                }

                if (Fn.m_externalName != null && Fn.m_externalName.Length != 0)
                {
                    DDL += "EXTERNAL NAME " + Fn.m_externalName + "\r\n";
                }
                if (Fn.m_specificName != null && Fn.m_specificName.Length != 0)
                {
                    DDL += "SPECIFIC " + schemaName + Fn.m_specificName + "\r\n";
                }

                // The SQL body is appended as stored. Any trimming done by isSQLBodyDirty on other
                // platforms has already changed it.
                DDL += Fn.SQLBody + "\r\n";

                string DB2GrantRevokeStm2 = generateGrantRevokeStatement_ForPrivileges(dc, Fn);
                if (StringUtil.bIsStringValid(DB2GrantRevokeStm2))
                {
                    DDL += DB2GrantRevokeStm2;
                    DDL += "\r\n" + Core.StatementSeparator;
                }
                if (( validationErrors != null && validationErrors.Length != 0))
                {
                    IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_DELIVERED_ROUTINES).TraceError, validationErrors);
                    VsaiDB2Trace.FncData(44, 3, validationErrors);
                    throw new VSCreateDDLException(validationErrors, DDL);
                }
            }
            return DDL;
        }

        /**
        * Gets the alter DDL script for a function
        **/
        public override string GetAlterDDL(IFunction oldDbObject, IFunction newDbObject)
        {
            string DDL = null;
            validationErrors = "";

            try
            {
                Function newFn = newDbObject as Function;
                Function oldFn = oldDbObject as Function;

                if ((oldFn == null) || (newFn == null))
                {
                    //Just no-op in the unlikely case both aren't function objects
                    return null;
                }

                // A full drop-and-create happens only when the definition or the body changed. A
                // privilege-only change emits just GRANT/REVOKE statements.
                if (newFn.isFNDirty(oldFn) || isSQLBodyDirty(oldFn, newFn))
                {
                    // An alter is a drop followed by a create. Errors are switched off around the
                    // drop so that a drop that fails does not stop the script, and switched back
                    // on before the create. DDL starts as null, and concatenating null with a
                    // string yields just the string.
                    DDL = DDL + "\r\n" + Core.StatementSeparator + "\r\n";
                    DDL += "-- <ScriptOptions errors= \"off\"/>";
                    DDL = DDL + "\r\n" + Core.StatementSeparator + "\r\n";
                    DDL += GetDropDDL(oldFn);
                    DDL += "-- <ScriptOptions errors= \"on\"/>";
                    DDL = DDL + "\r\n" + Core.StatementSeparator + "\r\n";
                    DDL += GetCreateDDL(newFn);
                }
                else
                {
                    string privilegesSql = constructAlterPrivilegesSql(oldFn, newFn);

                    if (privilegesSql != null && privilegesSql.Trim().Length > 0)
                    {
                        // When only privileges changed, the result starts with "\n\r".
                        DDL = DDL + "\n\r" + privilegesSql;
                    }
                }
            }
            catch (VSCreateDDLException aex)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, aex.StackTrace);
                VsaiDB2Trace.FncData(45, 1, aex.StackTrace);
                // GetCreateDDL throws after filling validationErrors. Its partial script is kept
                // here, and the check below throws again, carrying the accumulated script.
                DDL += aex.DDL;
            }
            catch (Exception ex)
            {
                // Any other exception is traced and its message recorded in validationErrors, so
                // the DDL built so far, which may drop the function, is thrown below, not returned.
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(45, 2, ex.StackTrace);
                validationErrors += ex.Message + "\r\n";
            }

            // validationErrors is shared with GetCreateDDL, which resets it and then refills it
            // during the nested call. Errors from that call, or from the privilege step, reach
            // this throw.
            if (( validationErrors != null && validationErrors.Length != 0))
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, validationErrors);
                VsaiDB2Trace.FncData(45, 3, validationErrors);
                throw new VSCreateDDLException(validationErrors, DDL);
            }

            return DDL;
        }

        protected string constructAlterPrivilegesSql(Function oldFn, Function newFn)
        {
            string privilegesSql = "";
            // The connection comes from the new object's parent.
            DataConn dc = newFn.Parent as DataConn;
            try
            {
                // Privilege statements are produced only when both lists exist and the new list
                // has at least one entry.
                if (oldFn.ListOfPrivileges != null && newFn.ListOfPrivileges != null && newFn.ListOfPrivileges.Count > 0)
                {
                    IBM.Data.Tools.Provider.Common.VSPrivilege privilegeObj = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (privilegeObj != null)
                    {
                        privilegesSql += privilegeObj.GetGrantRevokeStatement(oldFn.ListOfPrivileges, newFn.ListOfPrivileges, newFn);
                    }
                }
            }
            catch (VSCreateDDLException aex)
            {
                // A privilege error is recorded only when the exception has a message. Its partial
                // DDL is still appended to the result.
                if (aex.Message != null && aex.Message.Length != 0)
                {
                    validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += aex.Message + "\r\n";
                    privilegesSql += aex.DDL;
                }
            }

            catch (Exception ex)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_ROUTINES).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(46, 1, ex.StackTrace);
            }
            return privilegesSql;
        }

        /**
        * Creates the DB2 statements required to grant/revoke privileges on the given function 
        **/
        private string generateGrantRevokeStatement_ForPrivileges(DataConn dc, Function oledbFn)
        {
            string DB2GrantRevokeStm = "";

            try
            {
                if ((dc != null) && (dc.VsConnInst != null))
                {
                    IBM.Data.Tools.Provider.Common.VSPrivilege privilegeObj = dc.VsConnInst.PrivilegeRoutineObjectProvider;
                    if (privilegeObj != null)
                    {
                        DB2GrantRevokeStm += privilegeObj.GetGrantRevokeStatement(oledbFn.ListOfPrivileges, oledbFn);
                    }
                }
            }
            catch (VSCreateDDLException aex)
            {
                if (aex.Message != null && aex.Message.Length != 0)
                {
                    validationErrors += CNLS.loadString("USER_ERROR_PRIVILEGE_DEF") + "\r\n";
                    validationErrors += aex.Message + "\r\n";
                    DB2GrantRevokeStm += aex.DDL;
                }
            }
            
            catch (Exception ex)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_ROUTINES).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(47, 1, ex.StackTrace);
            }
            return DB2GrantRevokeStm;
        }

        /*
         * return the create ddl for the function object
         */
        public override string GetSource(IFunction obj)
        {
            // A null object is rejected here rather than inside GetCreateDDL.
            if (obj == null)
            {
                throw new ArgumentException("GetSource");
            }

            return GetCreateDDL(obj);
        }

        /*
         * GetXmlDbObjectDetailsDeep
         * Merges duplicate privilege entries for the same grantee into one
        */
        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            // Merges privilege rows that share both GRANTEE and GRANTEETYPE. The first row absorbs
            // the EXECUTE value of each later duplicate, and the duplicate is removed.
            String returnStr = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
            XmlDocument rootXmlDoc = new XmlDocument();
            rootXmlDoc.LoadXml(returnStr);
            try
            {
                XmlNode privNode = null;
                // Routine details may be under FUNCTION or UDF, so both paths are tried.
                privNode = rootXmlDoc.SelectSingleNode("NewDataSet/FUNCTION/PRIVILEGEROUTINES");
                if (privNode == null)
                {
                    privNode = rootXmlDoc.SelectSingleNode("NewDataSet/UDF/PRIVILEGEROUTINES");
                }
                string res = "";
                // With no privilege node, the base XML is returned unchanged.
                if (privNode == null)
                    return returnStr;
                res = privNode.OuterXml;

                XmlDocument privXmlDoc = new XmlDocument();
                privXmlDoc.LoadXml(res);
                XmlNodeList privNodeList = privXmlDoc.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");
                int cX = privNodeList.Count;
                XmlDocument resXmlDoc = new XmlDocument();

                string s;
                for (int x = 0; x < cX; x++)
                {
                    s = null;
                    XmlNode pRoutine = privNodeList[x];
                    if ((pRoutine != null) && (pRoutine.ParentNode != null))
                    {
                        XmlNode sNode = null;
                        string gteeO = null;
                        string gTypeO = null;
                        sNode = pRoutine.SelectSingleNode("GRANTEE");
                        if (sNode != null)
                        {
                            gteeO = sNode.InnerXml;
                        }
                        sNode = null;
                        sNode = pRoutine.SelectSingleNode("GRANTEETYPE");
                        if (sNode != null)
                        {
                            gTypeO = sNode.InnerXml;
                        }
                        for (int xX = x + 1; xX < cX; xX++)
                        {
                            string gteeX = null;
                            string gTypeX = null;
                            XmlNode pRoutine2 = privNodeList[xX];
                            if (pRoutine2 != null)
                            {
                                sNode = null;
                                sNode = pRoutine2.SelectSingleNode("GRANTEE");
                                if (sNode != null)
                                {
                                    gteeX = sNode.InnerXml;
                                }
                                sNode = null;
                                sNode = pRoutine2.SelectSingleNode("GRANTEETYPE");
                                if (sNode != null)
                                {
                                    gTypeX = sNode.InnerXml;
                                }
                                // gteeO and gTypeO are used without a null check, so each
                                // privilege row is expected to have both elements.
                                if (gteeO.Equals(gteeX) && gTypeO.Equals(gTypeX))
                                {
                                    string EO = null;
                                    string EX = null;
                                    sNode = null;
                                    sNode = pRoutine.SelectSingleNode("Execute".ToUpperInvariant());
                                    if (sNode != null)
                                    {
                                        EO = sNode.InnerText;
                                    }
                                    sNode = null;
                                    sNode = pRoutine2.SelectSingleNode("Execute".ToUpperInvariant());

                                    if (sNode != null)
                                    {
                                        EX = sNode.InnerText;


                                        // EXECUTE values are combined only when the duplicate has
                                        // one. The duplicate row is removed either way.
                                        fnessPrivilegeValues(EO, EX, out s);
                                        pRoutine.SelectSingleNode("Execute".ToUpperInvariant()).InnerText = s;
                                    }

                                    pRoutine2.ParentNode.RemoveChild(pRoutine2);
                                }
                            }
                        }
                    }
                }
                // The original node is removed, and a merged copy is imported into the root
                // document and appended. The privilege element therefore ends up as the last child
                // of FUNCTION or UDF.
                privNode.ParentNode.RemoveChild(privNode);

                XmlNode carefxml1 = rootXmlDoc.ImportNode(privXmlDoc.DocumentElement, true);
                XmlNode carefxml2 = rootXmlDoc.DocumentElement.SelectSingleNode("FUNCTION");
                if (carefxml2 == null)
                    carefxml2 = rootXmlDoc.DocumentElement.SelectSingleNode("UDF");
                if (carefxml2 != null)
                    carefxml2.AppendChild(carefxml1);
            }
            catch (Exception exc)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_ROUTINES).TraceError, "Error in massaging xml for duplicates for Privileges in VSfnDB2 ");
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_ROUTINES).TraceError, exc.Message);
                VsaiDB2Trace.FncData(48, 1, exc.Message);
            }
            return rootXmlDoc.OuterXml;

        }

        /// <summary>
        /// Combines two privilege flags. G ranks above Y, and Y ranks above anything else. Equal
        /// values, compared case-insensitively, keep the original's casing. For example, Y with G
        /// gives G, N with Y gives Y, and g with G gives g. When the original is neither G nor Y,
        /// the second value is taken as is. Both arguments must be non-null.
        /// </summary>
        public void fnessPrivilegeValues(string origValue, string availValue, out string value)
        {
            if (origValue.ToUpperInvariant().Equals(availValue.ToUpperInvariant()))
            {
                value = origValue;
                return;
            }
            else if (origValue.ToUpperInvariant().Equals("G"))
            {
                value = "G";
                return;
            }
            else if (origValue.ToUpperInvariant().Equals("Y"))
            {
                if (availValue.ToUpperInvariant().Equals("G"))
                {
                    value = "G";
                    return;
                }
                else
                    value = "Y";
                return;

            }
            else
            {
                value = availValue;
                return;
            }
        }

        public override string GetComments(IFunction dbObject)
        {
            String comments = null;

            try
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceInfo);
                VsaiDB2Trace.FncEntry(49);
                IFunction fn1 = dbObject;
                // A null object returns null after tracing. Other exceptions are also swallowed,
                // and whatever text was built is returned.
                if (fn1 == null)
                {
                    IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, "Function object is null");
                    VsaiDB2Trace.FncData(49, 1, "Function object is null");
                    return null;
                }

                string statementSeparator =  null;
                // Falls back to "@" when no separator is configured in user settings.
                if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
                    statementSeparator = "@";

                // A comment made only of whitespace produces no statement.
                if ((fn1.Comment != null) && (fn1.Comment.Trim().Length != 0))
                {
                    comments += getCommentForAFunction(fn1, statementSeparator);  
                }
            }
            catch (Exception ex)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, "Error in code generation for comments");
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, ex.Message);
                VsaiDB2Trace.FncData(49, 2, ex.Message);
            }
            VsaiDB2Trace.FncRetcode(49, 0);
            IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, comments);
            return comments;
        }        

        public override string GetComments(IFunction oldDbObject, IFunction newDbObject)
        {
            String comments = null;

            try
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.EnterIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceInfo);
                VsaiDB2Trace.FncEntry(49);
                IFunction fn1 = oldDbObject;
                IFunction fn2 = newDbObject;
                if (fn1 == null || fn2 == null)
                {
                    IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, "Function object is null");
                    VsaiDB2Trace.FncData(49, 3, "Function object is null");
                    return null;
                }

                string statementSeparator =  null;
                if (!UserSettingsUtil.getStatementSeparator(out statementSeparator))
                    statementSeparator = "@";

                // A statement is written when the comment changed, or when GetAlterDDL re-creates
                // the function (the drop takes its comment), and the new object's comment is used.
                if (UIUtilities.IsPropertyChanged(fn1.Comment, fn2.Comment) || ((Function)fn2).isFNDirty((Function)fn1) || isSQLBodyDirty((Function)fn1, (Function)fn2))
                {
                    comments += getCommentForAFunction(fn2, statementSeparator);  
                }
            }
            catch (Exception ex)
            {
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, "Error in code generation for comments");
                IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, ex.Message);
                VsaiDB2Trace.FncData(49, 4, ex.Message);
            }
            VsaiDB2Trace.FncRetcode(49, 0);
            IBM.Data.Tools.Utilities.Common.VSTrace.WriteLineIf(IBM.Data.Tools.Utilities.Common.VSTrace.GetTraceSwitch(IBM.Data.Tools.Utilities.Common.VSComponent.V_SCRIPTING).TraceError, comments);
            return comments;
        }
              
        private string getCommentForAFunction(IFunction dbObject, string separator)
        {
            string comments = null;
            Function fun = dbObject as Function;
            // Returns early only when both the object and the separator are null. A non-Function
            // object with a separator continues to the casts below.
            if (fun == null && separator == null)
            {
                return comments;
            }

            // A specific name is preferred, because COMMENT ON SPECIFIC FUNCTION identifies the
            // routine even when the name is overloaded. Otherwise the schema-qualified signature
            // is used.
            if (fun.m_specificName != null && fun.m_specificName.Length != 0)
            {
                // The comment text passes through FormatUserComment before it goes inside the
                // quotes.
                comments += "COMMENT ON SPECIFIC FUNCTION " + SQLIdentifierFormatter.CombineTheNames(fun.SchemaName, fun.m_specificName, null) + " IS '" 
                                + SQLIdentifierFormatter.FormatUserComment(fun.Comment) + "'\r\n" + separator + "\r\n";
            }
            else
            {
                RoutineCore rt = fun;
                if(rt != null)
                {
                    comments += "COMMENT ON FUNCTION ";
                    if ((rt.SchemaName != null) && (rt.SchemaName.Length != 0))
                    {
                        comments += rt.SchemaName + ".";
                    }
                      comments = comments + rt.SignatureForPrivilges + " IS '" + SQLIdentifierFormatter.FormatUserComment(fun.Comment) + "'\r\n" + separator +  "\r\n";
                }
            }
            return comments;
        }
    }
}
