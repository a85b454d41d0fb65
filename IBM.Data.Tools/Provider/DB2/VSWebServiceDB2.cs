using System;
using System.Data;
using System.Xml;

using IBM.Data.Tools;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.DB2;
using IBM.Data.Internal;

namespace IBM.Data.Tools.Provider.DB2
{
    #region VSfnDB2
    /// <summary>
    /// This class has all the methods and properties
    /// relevant to UDFs for Design Time support
    /// </summary>
    public class VSWebServiceDB2 : VSWebService
    {
        /// <summary>
        /// Design-time service for UDFs. It adds DB2-specific parameter naming, body comparison and
        /// privilege merging on top of VSWebService.
        /// </summary>
        public VSWebServiceDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// This DB2 implementation creates a DB2 based UI Params Properties
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            UIParamPropertiesInst = new UDFParamPropertiesDB2(VsConnectionInst);
        }

        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            // Throws ArgumentException, not ArgumentNullException, when the table is null.
            if (null == dt) { throw new ArgumentException("customizeVSDataTable"); }

            base.customizeVSDataTableDetails(ref dt);

            // The user should be able to edit the parameter name, so the column is added
            // for all versions of DB2.
            if (null == dt.Columns["PARMNAME"])
            {
                // The column is added even for versions that do not return it, so the grid always
                // has a column the user can edit.
                dt.Columns.Add("PARMNAME");
            }

            // Copy all the data from TYPENAME to PARMNAME
            if (null != dt.Columns["PARMNAME"])
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Only blank names are filled, and a value the user entered is kept. Example:
                    // a blank name on an INTEGER row becomes "<INTEGER>".
                    if (dr["PARMNAME"].ToString().Trim().Length == 0)
                    {
                        dr["PARMNAME"] = "<" + dr["TYPENAME"].ToString().Trim() + ">";
                    }
                }
            }
        }

        ///<summary>
        ///<para>Finds out if the body of the Parameter is changed or not</para>
        ///</summary>
        ///<param name="orig_FN">Function Object</param>
        ///<param name="cur_FN">Function Object</param>
        ///<returns>True if the states are changed:<para />
        ///         False otherwise
        ///</returns>
        ///<ValueObjects>true,false</ValueObjects>
        public bool isSQLBodyDirty(Function orig_FN, Function cur_FN)
        {
            bool retVal = false;

            // This runs before the null checks below and modifies orig_FN.SQLBody in place, so the
            // passed-in function is changed as a side effect.
            DataConn dataConnInst = (orig_FN != null) ? orig_FN.Parent as DataConn : null;
            if (dataConnInst != null && orig_FN.SQLBody != null && ((dataConnInst.DbPlatformName.ToUpperInvariant() == "OS390") || (dataConnInst.DbPlatformName.ToUpperInvariant() == "AS400")))
            {
                // On these platforms the stored body is trimmed to start at the RETURN keyword or
                // the first comment before it is compared.
                orig_FN.SQLBody = getSqlBody(orig_FN.SQLBody);
            }

            if (cur_FN == null || orig_FN == null)
                return retVal;

            // Two bodies that are both null, or both empty, count as unchanged.
            if ((orig_FN.SQLBody == null && cur_FN.SQLBody == null) || (orig_FN.SQLBody != null && cur_FN.SQLBody != null && (orig_FN.SQLBody.Length == 0) && cur_FN.SQLBody.Length == 0))
            {
                return retVal;
            }

            string localSqlBody = "";
            if (orig_FN.SQLBody != null && cur_FN.SQLBody != null)
            {
                localSqlBody = IBMVSDesignerUtilities.LocateSPBody(orig_FN.SQLBody);


                // The comparison is case-sensitive and ordinal-culture aware, so any change in
                // letter case marks the body dirty.
                if (string.Compare(localSqlBody, cur_FN.SQLBody, false) == 0)
                {
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }
            else
            {
                // When exactly one side has a body, the routine is treated as changed.
                retVal = true;
            }
            return retVal;
        }
        private string getSqlBody(string body)
        {
            string ubody = body.ToUpperInvariant();
            // Both searches run on the upper-cased copy, but the cut is made on the original text,
            // so the original casing is kept.
            int indexRet = ubody.IndexOf("RETURN ");
            int indexComment = ubody.IndexOf("--"); // ubody always includes comments on os390
            // When no "--" is present, indexComment is -1, so the cut is made at RETURN, and
            // when neither is found the body is kept whole.
            if (indexComment >= 0 && indexRet > indexComment)
            { //there are no comment or CREATE OR REPLCAE in the body
                return body.Substring(indexComment);
            }
            else if (indexRet >= 0)
            { // "create or replace" is there
                return body.Substring(indexRet);
            }
            return body;
        }

        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            string xml = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);

            XmlDocument doc = new XmlDocument();
            // External entity resolution is turned off for both documents, so parsing never
            // fetches outside resources.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            try
            {
                XmlNode privRoutines = null;
                // When the FUNCTION has no privileges node, the base XML is returned untouched.
                privRoutines = doc.SelectSingleNode("NewDataSet/FUNCTION/PRIVILEGEROUTINES");

                string privRoutinesXml = "";
                if (privRoutines == null)
                {
                    return xml;
                }


                privRoutinesXml = privRoutines.OuterXml;

                // The work is done on a separate copy. Only after the merge is the old node
                // removed and the copy appended under FUNCTION.
                XmlDocument newPrivs = new XmlDocument();
                newPrivs.XmlResolver = null;
                newPrivs.LoadXml(privRoutinesXml);

                XmlNodeList privNodes = newPrivs.SelectNodes("PRIVILEGEROUTINES/PRIVILEGEROUTINE");
                int count = privNodes.Count;

                // count is fixed before any removal. The list is static because it comes from
                // SelectNodes, so removed nodes stay in it and are matched again later.
                for (int i = 0; i < count; i++)
                {
                    XmlNode origNode = privNodes[i];
                    if (origNode != null)
                    {
                        if (origNode.ParentNode != null)
                        {
                            XmlNode temp = null;
                            string origName = null;
                            string origType = null;

                            temp = origNode.SelectSingleNode("GRANTEE");
                            if (temp != null)
                            {
                                origName = temp.InnerXml;
                            }
                            temp = null;
                            temp = origNode.SelectSingleNode("GRANTEETYPE");
                            if (temp != null)
                            {
                                origType = temp.InnerXml;
                            }

                            for (int j = i + 1; j < count; j++)
                            {
                                string availName = null;
                                string availType = null;

                                XmlNode availNode = privNodes[j];
                                if (availNode != null)
                                {
                                    temp = null;
                                    temp = availNode.SelectSingleNode("GRANTEE");
                                    if (temp != null)
                                    {
                                        availName = temp.InnerXml;
                                    }
                                    temp = null;
                                    temp = availNode.SelectSingleNode("GRANTEETYPE");
                                    if (temp != null)
                                    {
                                        availType = temp.InnerXml;
                                    }

                                    // Rows match when both grantee name and grantee type are
                                    // equal. A row without GRANTEE makes origName null and throws
                                    // here, which is caught below.
                                    if (origName.Equals(availName) && origType.Equals(availType))
                                    {
                                        string origValue = null;
                                        string availValue = null;
                                        string commonValue = null;


                                        temp = null;
                                        temp = origNode.SelectSingleNode("Execute".ToUpperInvariant());
                                        if (temp != null)
                                        {
                                            origValue = temp.InnerText;
                                        }
                                        temp = null;
                                        temp = availNode.SelectSingleNode("Execute".ToUpperInvariant());
                                        if (temp != null)
                                        {
                                            availValue = temp.InnerText;
                                            // The EXECUTE values of two matching rows are merged
                                            // into the first row, and the later duplicate is
                                            // dropped. Example: "Y" and "G" merge to "G".
                                            fnessPrivilegeValues(origValue, availValue, out commonValue);
                                            origNode.SelectSingleNode("Execute".ToUpperInvariant()).InnerText = commonValue;
                                        }
                                        availNode.ParentNode.RemoveChild(availNode); ;
                                    }
                                }
                            }
                        }
                    }
                }

                // On failure, the catch block only traces the error, and the document is returned
                // as modified up to that point.
                privRoutines.ParentNode.RemoveChild(privRoutines);

                XmlNode tempPrivNode = doc.ImportNode(newPrivs.DocumentElement, true);
                XmlNode firstNode = doc.DocumentElement.SelectSingleNode("FUNCTION");
                if (firstNode != null)
                {
                    firstNode.AppendChild(tempPrivNode);
                }
            }
            catch (Exception Ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, "Error in massaging xml for duplicates for Privileges in VSfnDB2 ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2).TraceError, Ex.Message);
                VsaiDB2Trace.FncData(VSTraceLevel.Error, 1, "Error in massaging xml for duplicates for Privileges in VSfnDB2 " + Ex.Message);
            }
            return doc.OuterXml;
        }

        /// <summary>
        /// Merges two privilege flags, and the stronger one wins: "G" beats "Y", and "Y" beats
        /// anything else. Equal values, ignoring case, keep origValue. Both inputs must be
        /// non-null.
        /// </summary>
        public void fnessPrivilegeValues(string origValue, string availValue, out string value)
        {
            if (origValue.ToUpperInvariant().Equals(availValue.ToUpperInvariant()))
            {
                value = origValue;
                return;
            }

            if (origValue.ToUpperInvariant().Equals("G"))
            {
                value = "G";
                return;
            }

            if (origValue.ToUpperInvariant().Equals("Y"))
            {
                if (availValue.ToUpperInvariant().Equals("G"))
                {
                    value = "G";
                    return;
                }
                else
                {
                    value = "Y";
                    return;
                }
            }
            // Reached only when origValue is neither "G" nor "Y" and differs from availValue, so
            // availValue is taken.
            value = availValue;
            return;
        }

        /**
				 * COMMENT ON FUNCTION statements
				 * return COMMENT ON FUNCTION statement text
				 */
        private string getCommentForAFunction(IFunction dbObject, string separator)
        {

            string commentStatement = null;

            Function funcInst = dbObject as Function;

            // Returns null only when both arguments are null. A null function with a separator
            // given falls through and throws on the next line.
            if (funcInst == null && separator == null)
                return commentStatement;

            RoutineCore retVal;
            // A specific name, when present, takes precedence over the signature form. Each
            // statement ends with CRLF, the separator and CRLF.
            if (funcInst.m_specificName != null && funcInst.m_specificName.Length != 0)
            {
                commentStatement += "COMMENT ON SPECIFIC FUNCTION " + (SQLIdentifierFormatter.CombineTheNames(funcInst.SchemaName,
                                    funcInst.m_specificName, null));
                commentStatement += " IS '" +
                    SQLIdentifierFormatter.FormatUserComment(funcInst.Comment) + "'" + "\r\n"
                    + separator + "\r\n";
            }
            else if ((retVal = funcInst) != null)
            {
                commentStatement += "COMMENT ON FUNCTION ";

                if (retVal.SchemaName != null &&
                    retVal.SchemaName.Length != 0)
                {
                    // The schema prefix is omitted when it is empty, leaving the signature
                    // unqualified.
                    commentStatement += retVal.SchemaName + ".";
                }

                commentStatement += retVal.SignatureForPrivilges + " IS '" +
                    SQLIdentifierFormatter.FormatUserComment(funcInst.Comment) + "'" + "\r\n"
                    + separator + "\r\n";
            }

            return commentStatement;
        }

    } /* VSWebServiceDB2 */
    #endregion

} /* IBM.Data.Tools.Provider.DB2 */
