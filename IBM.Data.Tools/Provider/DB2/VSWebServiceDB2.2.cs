/*
 * Serves DB2 functions, adding parameter labels, body comparison, grant merging and comment
 * statements on top of the generic base. Detail tables get a PARMNAME column in which blank names
 * are replaced by the parameter's type in angle brackets. isSQLBodyDirty cuts an original function
 * body down to its executable part and compares it with the current body.
 * GetXmlDbObjectDetailsDeep takes the base class's detail XML and folds duplicate PRIVILEGEROUTINE
 * entries for the same grantee into one. fnessPrivilegeValues picks the merged EXECUTE value.
 * constructSpecificStatements prefixes a COMMENT ON statement to the given statement text.
 */
namespace IBM.Data.Tools.Provider.DB2
{
    using System;
    using System.Windows.Forms;

    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;

    /// <summary>
    /// This class extends VSWebService.
    /// </summary>
    public class VSWebServiceDB2 : VSWebService
    {
        string tab =  "";

        public VSWebServiceDB2(VSConnection vsConnection)
            : base(vsConnection)
        {
        }

        /// <summary>
        /// Replaces the parameter-properties helper with a DB2 one bound to this connection.
        /// </summary>
        public override void CreateUIParamPropertyInst()
        {
            this.UIParamPropertiesInst = new UDFParamPropertiesDB2(base.VsConnectionInst);
        }


        /// <summary>
        /// Rows must have a TYPENAME column, because it is read whenever a PARMNAME is blank.
        /// </summary>
        protected override void customizeVSDataTableDetails(ref System.Data.DataTable dt)
        {
            if (dt != null)
            {
                base.customizeVSDataTableDetails(ref dt);
                if (dt.Columns["PARMNAME"] == null)
                {
                    dt.Columns.Add("PARMNAME");
                }
                if (dt.Columns["PARMNAME"] == null)
                    return;
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // DBNull converts to an empty string, so missing names count as blank. For
                    // example, an empty PARMNAME with TYPENAME "INTEGER " becomes "<INTEGER>".
                    if ((dr["PARMNAME"].ToString().Trim().Length == 0))
                        dr["PARMNAME"] = "<" + dr["TYPENAME"].ToString().Trim() + ">";
                }

            }
            else
            {
                throw new System.ArgumentException("customizeVSDataTable");
            }
        }

        /// <summary>
        /// Returns true when the bodies differ after the original has been reduced to its
        /// executable part. Two null bodies or two empty bodies count as unchanged, and exactly one
        /// null body counts as changed.
        /// </summary>
        public bool isSQLBodyDirty(Function orig_FN, Function cur_FN)
        {
            DataConn ParentDB2 = orig_FN == null ? null : orig_FN.Parent as DataConn;
            if (ParentDB2 != null && orig_FN.SqlBody != null && (ParentDB2.DbPlatformName.ToUpper() == "AS400"
                || ParentDB2.DbPlatformName.ToUpper() == "OS390"))
            {
                // On AS400 and OS390 connections the trimmed body is written back into orig_FN, so
                // the caller's object is changed as well.
                orig_FN.SqlBody = LocateSPBody(orig_FN.SqlBody);
            }
            if (orig_FN == null || cur_FN == null)
                return (false);
            if ((orig_FN.SqlBody == null && cur_FN.SqlBody == null) || (orig_FN.SqlBody != null && cur_FN.SqlBody != null && orig_FN.SqlBody.Length == 0 && cur_FN.SqlBody.Length == 0))
                return (false);
            if (orig_FN.SqlBody == null || cur_FN.SqlBody == null)
                return true;
            // The current body is compared with the trimmed original using a case-sensitive
            // String.Compare.
            string curBody = IBM.Data.Tools.GUI.Designers.IBMVSDesignerUtilities.LocateSPBody(orig_FN.SqlBody);
            if (String.Compare(curBody, cur_FN.SqlBody) != 0)
                return true;
            return false;
        }

        /// <summary>
        /// Searches an upper-cased copy but cuts the original string, so the result keeps its case.
        /// From "-- note RETURN 1" it returns the whole text from "--". From "RETURN 1 -- x" it
        /// returns from "RETURN ". Text without "RETURN " comes back whole.
        /// </summary>
        private string LocateSPBody(string ituff)
        {
            string strOutOrig = ituff.ToUpper();
            int intt = strOutOrig.IndexOf("RETURN ");
            int comnt = strOutOrig.IndexOf("--");
            if (comnt >= 0 && intt > comnt)
                return (ituff.Substring(comnt));
            else if (intt >= 0)
                return (ituff.Substring(intt));
            else
                return (ituff);
        }

        /// <summary>
        /// Parse errors in the base XML propagate to the caller. Failures during merging are
        /// traced, and the document is returned in whatever state it reached.
        /// </summary>
        public override String GetXmlDbObjectDetailsDeep(String schemaName, String uniqueName)
        {

            string strXml = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, loading never fetches external DTDs or entities.
            doc.XmlResolver = null;
            doc.LoadXml(strXml);
            try
            {
                System.Xml.XmlNode grantNode = null;
                grantNode = doc.SelectSingleNode(@"NewDataSet/FUNCTION/PRIVILEGEROUTINES");

                string orig_grnStr = "";

                if (grantNode != null)
                {
                    // The grant block is copied into its own document, so merging edits the copy
                    // and not doc.
                    orig_grnStr = grantNode.OuterXml;

                    System.Xml.XmlDocument doc1 = new System.Xml.XmlDocument();
                    doc1.XmlResolver = null;

                    doc1.LoadXml(orig_grnStr);

                    // The count is taken once, so entries removed during the scan are still
                    // visited by index.
                    System.Xml.XmlNodeList grantList = doc1.SelectNodes(@"PRIVILEGEROUTINES/PRIVILEGEROUTINE");

                    int i = grantList.Count;
                    System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();

                    for (int j = 0; j < i; j++)
                    {
                        System.Xml.XmlNode test = null;

                        String testcase = null;
                        System.Xml.XmlNode one = grantList[j];
                        // A merged entry has been detached from its parent, and this check skips
                        // it as a base for further merging.
                        if (one != null && one.ParentNode != null)
                        {
                            String testString1 = null;
                            String value = null;
                            System.Xml.XmlNode test1 = one.SelectSingleNode("GRANTEE");

                            if (test1 != null)
                            {
                                testString1 = test1.InnerXml;

                            }
                            test1 = one.SelectSingleNode("GRANTEETYPE");
                            if (test1 != null)
                            {
                                value = test1.InnerXml;

                            }
                            // Compares the entry with every later one. A later entry is merged
                            // only if both its GRANTEE and its GRANTEETYPE match.
                            for (int k = j + 1; k < i; k++)
                            {
                                test = null;

                                System.Xml.XmlNode two = grantList[k];
                                if (two != null)
                                {
                                    String value1 = null;
                                    String origExecute = null;
                                    String one1 = null;
                                    String one1Value = null;
                                    test = two.SelectSingleNode("GRANTEE");
                                    if (test != null)
                                    {
                                        one1 = test.InnerXml;
                                    }
                                    test = null;
                                    test = two.SelectSingleNode("GRANTEETYPE");
                                    if (test != null)
                                    {
                                        one1Value = test.InnerXml;
                                    }
                                    if (testString1.Equals(one1))
                                    {
                                        if (value.Equals(one1Value))
                                        {
                                            test = null;
                                            // Reads the EXECUTE child, whose name is the
                                            // upper-cased literal.
                                            test = one.SelectSingleNode("Execute".ToUpper());
                                            if (test != null)
                                            {
                                                origExecute = test.InnerText;
                                            }
                                            test = null;
                                            test = two.SelectSingleNode("Execute".ToUpper());
                                            if (test != null)
                                            {
                                                value1 = test.InnerText;
                                                // The combined EXECUTE value is written into the
                                                // earlier entry. The later duplicate is then
                                                // removed, even when it has no EXECUTE child.
                                                fnessPrivilegeValues(origExecute, value1, out testcase);
                                                one.SelectSingleNode("Execute".ToUpper()).InnerText = testcase;
                                            }
                                            two.ParentNode.RemoveChild(two);
                                        }
                                    }
                                }
                            }
                        }

                    }



                    // The old grant block leaves doc, and the deduplicated copy is imported and
                    // appended as the last child of FUNCTION.
                    grantNode.ParentNode.RemoveChild(grantNode);
                    System.Xml.XmlNode test3 = doc.ImportNode(doc1.DocumentElement, true);
                    System.Xml.XmlNode test4 = doc.DocumentElement.SelectSingleNode("FUNCTION");
                    if (test4 != null)
                    {
                        test4.AppendChild(test3);
                    }
                }

                else
                {
                    // Without a grant block, the base XML string is returned unchanged.
                    return strXml;
                }
            }
            catch (Exception E)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCCTable).TraceError, "Error in massaging xml for duplicates for Privileges in VSfnDB2 ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCCTable).TraceError, E.Message);
            }

            return doc.OuterXml;
        }

        /// <summary>
        /// Case-insensitive merge in which G outranks Y and Y outranks any other value. Equal
        /// values keep origValue's spelling. For example, ("Y", "g") gives "G", ("Y", "N") gives
        /// "Y", and ("N", "X") gives "X", the available value. Neither argument may be null, since
        /// both are upper-cased.
        /// </summary>
        public void fnessPrivilegeValues(string origValue, string availValue, out string value)
        {
            if (origValue.ToUpper().Equals(availValue.ToUpper()))
            {
                value = origValue;
                return;
            }
            if (origValue.ToUpper().Equals("G"))
            {
                value = "G";
                return;
            }
            if (origValue.ToUpper().Equals("Y"))
            {
                if (availValue.ToUpper().Equals("G"))
                {
                    value = "G";
                    return;
                }
                value = "Y";
                return;
            }
            value = availValue;
            return;
        }



        /// <summary>
        /// Builds a COMMENT ON statement from the function's description, followed by stmts, each
        /// ending in CRLF. It returns null only when both func and stmts are null.
        /// </summary>
        private String constructSpecificStatements(IFunction func, String stmts)
        {
            String SqlComment = null;
            Function p_AFun = func as Function;

            if (p_AFun == null && stmts == null)
                return SqlComment;
            if (p_AFun == null)
                return stmts + "\r\n";

            // A specific name takes precedence. For schema S and specific name F1 the result
            // begins "COMMENT ON SPECIFIC FUNCTION" with the name pair joined by CombineTheNames.
            if (p_AFun.SpecificName != null && p_AFun.SpecificName.Length > 0)
            {
                SqlComment = SqlComment + "COMMENT ON SPECIFIC FUNCTION " + SQLIdentifierFormatter.CombineTheNames(p_AFun.Schema, p_AFun.SpecificName, null) + " IS " + "'" + SQLIdentifierFormatter.FormatUserComment(p_AFun.Description) + "'\r\n" + stmts + "\r\n";
                return SqlComment;
            }
            Function IFunc = p_AFun;
            if (IFunc != null)
            {
                // Without a specific name, the function name is used, prefixed by "schema." when a
                // schema is set.
                SqlComment += "COMMENT ON FUNCTION ";
                if (IFunc.Schema != null && IFunc.Schema.Length > 0)
                    SqlComment = SqlComment + IFunc.Schema + ".";
                SqlComment += IFunc.Name + " IS " + "'" + SQLIdentifierFormatter.FormatUserComment(p_AFun.Description) + "'\r\n" + stmts + "\r\n";

            }
            return SqlComment;
        }

    }
}
