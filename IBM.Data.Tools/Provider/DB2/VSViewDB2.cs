using System;
using System.Xml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// View operations shared by DB2 connections: web service deployment, alter scripts, comments,
    /// and merging of privilege XML.
    /// </summary>
    public class VSViewDB2 : VSView
    {
        public VSViewDB2(VSConnection vsConnection)
            : base(vsConnection)
        { }

        public override bool DeployMSWebService(string schemaName, string objectName)
        {
            // The schema and name come delimited from the view node's command (Click_ViewMSWS).
            VSCommand createSql = base.VsConnectionInst.CreateCommand("select * from " + schemaName + "." + objectName);
            return base.VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, createSql.DbCommandInst);
        }

        public override bool DeployIBMWebService(string schemaName, string objectName)
        {
            // The node's command passes the names as the catalog has them, so they are delimited here.
            VSCommand createSql = base.VsConnectionInst.CreateCommand("select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(objectName));
            return base.VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, createSql.DbCommandInst);
        }

        /// <summary>
        /// Returns the view's SELECT body, without its check option and line breaks, so that two
        /// definitions can be compared. The upper-cased copy is used only to find the offset. If
        /// "SELECT" is absent, IndexOf gives -1 and Substring throws.
        /// </summary>
        private string getSQLFromCreate(string sql)
        {
            string selString = "";
            if (sql != null && sql.Trim().Length > 0)
            {
                string selSql = sql.ToUpperInvariant();
                selString = sql.Substring(selSql.IndexOf("SELECT"), sql.Length - selSql.IndexOf("SELECT"));
                // These literals contain two spaces, so they only match check options written
                // exactly that way.
                selString = selString.Replace("WITH CASCADED  CHECK OPTION", "");
                selString = selString.Replace("WITH LOCAL  CHECK OPTION", "");
            }
            #region remove line breaks
            selString = selString.Replace("\r\n", "");
            selString = selString.Replace("\n", "");
            selString = selString.Trim();
            #endregion
            return selString;
        }

        /// <summary>
        /// Any change to the query text, check option, schema or name produces a drop followed by a
        /// create. Trigger and privilege changes are emitted only when no drop and create was
        /// generated.
        /// </summary>
        public override String GetAlterDDL(IView oldObj, IView newObj)
        {
            string drop = "";
            string create = "";
            string combined = "";
            View oldView = oldObj as View;
            View newView = newObj as View;
            // A null SQL on the old view skips the definition comparison entirely. Checkoption and
            // Name must be non-null whenever SQL is set.
            if (oldView.SQL != null)
            {
                if (getSQLFromCreate(oldView.SQL.Trim()) != getSQLFromCreate(newView.SQL.Trim())
                     || oldView.Checkoption.Trim().ToUpperInvariant() != newView.Checkoption.Trim().ToUpperInvariant()
                     || oldView.SchemaName != newView.SchemaName
                     || oldView.Name.Trim() != newView.Name.Trim())
                {
                    // An old view with an empty name has never existed under a name, so the drop
                    // is generated against the new object instead.
                    if (oldView.Name.Length == 0 && newView.Name.Length > 0)
                        oldObj = newObj;
                    drop = this.GetDropDDL(oldObj);
                    create = this.GetCreateDDL(newObj);
                    if (BgenNewLine)
                        combined = drop + "\r\n" + create;
                    else
                        combined = drop + create;
                }
            }
            if (combined == null || combined.Trim() == "")
            {
                string triggerAlterStatement = generateAlterStatement_ForTriggers(oldView, newView);
                if (triggerAlterStatement != null && triggerAlterStatement.Trim() != "")
                    combined += triggerAlterStatement;

                string privilegeAlterStatement = constructAlterPrivilegesSql(oldView, newView);
                if (privilegeAlterStatement != null && privilegeAlterStatement.Trim().Length > 0)
                    combined += "\r\n" + privilegeAlterStatement;
            }
            return combined;
        }

        /// <summary>
        /// Any failure is traced and swallowed, and null is returned so the alter script continues
        /// without trigger changes.
        /// </summary>
        private string generateAlterStatement_ForTriggers(View oldView, View newView)
        {
            string triggerAlterStatement = null;
            try
            {
                DataConn dConn = (newView.Parent as DataConn);
                if (dConn != null && dConn.VsConnInst != null)
                {
                    VSTrigger trigger = dConn.VsConnInst.TriggerObjectProvider;
                    if (trigger != null)
                        triggerAlterStatement = trigger.GenerateAlterStatement(oldView.ListOfTriggers, newView.ListOfTriggers);
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderTrigger).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(81, 1, ex.StackTrace);
            }
            return triggerAlterStatement;
        }

        /// <summary>
        /// No null check is made on dConn, so a view without a DataConn parent throws. That
        /// exception is caught here and an empty string is returned.
        /// </summary>
        private string constructAlterPrivilegesSql(View oldView, View newView)
        {
            string privilegeAlterStatement = "";
            DataConn dConn = (newView.Parent as DataConn);
            try
            {
                if (oldView.ListOfPrivileges != null && newView.ListOfPrivileges != null && newView.ListOfPrivileges.Count > 0)
                {
                    VSPrivilege privilege = dConn.VsConnInst.PrivilegeViewObjectProvider;
                    if (privilege != null)
                        privilegeAlterStatement += privilege.GetGrantRevokeStatement(oldView.ListOfPrivileges, newView.ListOfPrivileges, newView);
                }
            }
            catch (Exception ex)
            {
                #region Tracing and ODC instrumntation for problem determination
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(82, 1, ex.StackTrace);
                #endregion
            }
            return privilegeAlterStatement;
        }

        public override String GetComments(IView dbObject)
        {
            string s = null;
            string commentText = null;
            string schemaName = "";
            string viewName = "";
            View view = dbObject as View;

            // Throws if dbObject is not a View. The comment statement is returned only when the
            // comment text is not blank; otherwise the result is null.
            commentText = view.Comment;
            viewName = view.Name;
            schemaName = view.SchemaName;

            if (commentText != null && commentText.Trim().Length != 0)
            {
                // s is null at this point, and string concatenation treats null as empty. The
                // result therefore starts with the blank lines.
                if (BgenNewLine)
                    s += "\r\n\r\n";
                s = s + "COMMENT ON TABLE " + db2vcmui.nongui.utilities.Utilities.CombineTheNames(schemaName, viewName, null) + " IS '" + commentText.Replace("'", "''") + "'";
            }

            return s;
        }

        /// <summary>
        /// Merges PRIVILEGEVIEW entries that share the same GRANTEE and GRANTEETYPE into the first
        /// such entry, combining each privilege flag through processPrivilegeValues.
        /// </summary>
        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            string xmlPrivilegeSting = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml is outside the try block, so malformed base XML propagates to the caller.
            xmlDoc.LoadXml(xmlPrivilegeSting);
            try
            {
                XmlNode privNodes = null;
                privNodes = xmlDoc.SelectSingleNode("VIEW/PRIVILEGEVIEWS");
                string strPrivileges = "";
                if (privNodes == null)
                {
                    // A view with no privileges is returned unchanged.
                    return xmlPrivilegeSting;
                }
                else
                {
                    strPrivileges = privNodes.OuterXml;
                }

                // The merge runs on a separate copy of the privilege section. The section is
                // swapped back into xmlDoc afterwards.
                XmlDocument doc1 = new XmlDocument();
                doc1.LoadXml(strPrivileges);
                XmlNodeList allNodes1 = doc1.SelectNodes("PRIVILEGEVIEWS/PRIVILEGEVIEW");

                // The count is captured before any removals. An XmlNodeList from SelectNodes keeps
                // its removed nodes, and removed nodes have a null ParentNode, which is how line
                // 251 skips them.
                int allNodesCounter = allNodes1.Count;
                for (int i = 0; i < allNodesCounter; i++)
                {
                    string valControl = null, valDelete = null, valInsert = null, valSelect = null, valUpdate = null;
                    XmlNode node1_I = allNodes1[i];
                    if (node1_I != null && node1_I.ParentNode != null)
                    {
                        XmlNode nodePriv = null;
                        string nodePrivValue = null, nodePrivGranteeType = null;
                        nodePriv = node1_I.SelectSingleNode("GRANTEE");
                        if (nodePriv != null)
                            nodePrivValue = nodePriv.InnerXml;
                        // A removed later duplicate is still visited in the inner loop, and its
                        // flags are merged again. Merging is idempotent, so this does not change
                        // the result.
                        nodePriv = null;
                        nodePriv = node1_I.SelectSingleNode("GRANTEETYPE");
                        if (nodePriv != null)
                            nodePrivGranteeType = nodePriv.InnerXml;
                        for (int j = i + 1; j < allNodesCounter; j++)
                        {
                            string gValue = null, gGranteeType = null;
                            XmlNode node1_J = allNodes1[j];
                            if (node1_J != null)
                            {
                                nodePriv = null;
                                nodePriv = node1_J.SelectSingleNode("GRANTEE");
                                if (nodePriv != null)
                                    gValue = nodePriv.InnerXml;
                                nodePriv = null;
                                nodePriv = node1_J.SelectSingleNode("GRANTEETYPE");
                                if (nodePriv != null)
                                    gGranteeType = nodePriv.InnerXml;

                                // A GRANTEE or GRANTEETYPE element missing from the outer node
                                // throws NullReferenceException here. The catch block then returns
                                // the document unmerged.
                                if (nodePrivValue.Equals(gValue) && nodePrivGranteeType.Equals(gGranteeType))
                                {
                                    //now getting CONTROL privilege values from both privileges and setting them
                                    string privValue = null, gValueInner = null;
                                    nodePriv = null;
                                    nodePriv = node1_I.SelectSingleNode("Control".ToUpperInvariant());
                                    if (nodePriv != null)
                                        privValue = nodePriv.InnerText;
                                    nodePriv = null;
                                    nodePriv = node1_J.SelectSingleNode("Control".ToUpperInvariant());
                                    if (nodePriv != null)
                                    {
                                        gValueInner = nodePriv.InnerText;
                                        processPrivilegeValues(privValue, gValueInner, out valControl);
                                        node1_I.SelectSingleNode("Control".ToUpperInvariant()).InnerText = valControl;
                                    }

                                    //now getting DELETE privilege values from both privileges and setting them
                                    privValue = null;
                                    gValueInner = null;
                                    nodePriv = null;
                                    nodePriv = node1_I.SelectSingleNode("Delete".ToUpperInvariant());
                                    if (nodePriv != null)
                                        privValue = nodePriv.InnerText;
                                    nodePriv = null;
                                    nodePriv = node1_J.SelectSingleNode("Delete".ToUpperInvariant());
                                    if (nodePriv != null)
                                    {
                                        gValueInner = nodePriv.InnerText;
                                        processPrivilegeValues(privValue, gValueInner, out valDelete);
                                        node1_I.SelectSingleNode("Delete".ToUpperInvariant()).InnerText = valDelete;
                                    }

                                    //now getting INSERT privilege values from both privileges and setting them
                                    privValue = null;
                                    gValueInner = null;
                                    nodePriv = null;
                                    nodePriv = node1_I.SelectSingleNode("Insert".ToUpperInvariant());
                                    if (nodePriv != null)
                                        privValue = nodePriv.InnerText;
                                    nodePriv = null;
                                    nodePriv = node1_J.SelectSingleNode("Insert".ToUpperInvariant());
                                    if (nodePriv != null)
                                    {
                                        gValueInner = nodePriv.InnerText;
                                        processPrivilegeValues(privValue, gValueInner, out valInsert);
                                        node1_I.SelectSingleNode("Insert".ToUpperInvariant()).InnerText = valInsert;
                                    }

                                    //now getting SELECT privilege values from both privileges and setting them
                                    privValue = null;
                                    gValueInner = null;
                                    nodePriv = null;
                                    nodePriv = node1_I.SelectSingleNode("Select".ToUpperInvariant());
                                    // Unlike the other flags, SELECT is assumed present on the
                                    // outer node. If it is missing, this line throws.
                                    privValue = nodePriv.InnerText;
                                    nodePriv = null;
                                    nodePriv = node1_J.SelectSingleNode("Select".ToUpperInvariant());
                                    if (nodePriv != null)
                                    {
                                        gValueInner = nodePriv.InnerText;
                                        processPrivilegeValues(privValue, gValueInner, out valSelect);
                                        node1_I.SelectSingleNode("Select".ToUpperInvariant()).InnerText = valSelect;
                                    }

                                    //now getting UPDATE privilege values from both privileges and setting them
                                    privValue = null;
                                    gValueInner = null;
                                    nodePriv = null;
                                    nodePriv = node1_I.SelectSingleNode("Update".ToUpperInvariant());
                                    if (nodePriv != null)
                                        privValue = nodePriv.InnerText;
                                    nodePriv = null;
                                    nodePriv = node1_J.SelectSingleNode("Update".ToUpperInvariant());
                                    if (nodePriv != null)
                                    {
                                        gValueInner = nodePriv.InnerText;
                                        processPrivilegeValues(privValue, gValueInner, out valUpdate);
                                        node1_I.SelectSingleNode("Update".ToUpperInvariant()).InnerText = valUpdate;
                                    }

                                    #region removing node
                                    node1_J.ParentNode.RemoveChild(node1_J);
                                    #endregion
                                }
                            }
                        }
                    }

                }
                #region appending the xml nodes to the main view node
                // The original section is replaced with the merged copy. The copy is appended as
                // the last child of VIEW, so it can change position in the document.
                privNodes.ParentNode.RemoveChild(privNodes);
                XmlNode xmlPrivNode = xmlDoc.ImportNode(doc1.DocumentElement, true);
                XmlNode vTemp = xmlDoc.SelectSingleNode("VIEW");
                if (vTemp != null)
                    vTemp.AppendChild(xmlPrivNode);
                #endregion
            }
            catch (Exception ex)
            {
                #region tracing and ODC instrumntation for problem determination
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError, "Error in massaging xml for duplicates for Privileges in VSViewDB2 ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2ProviderPrivilege).TraceError, ex.Message);
                VsaiDB2Trace.FncData(83, 1, "Error in massaging xml for duplicates for Privileges in VSViewDB2 " + ex.StackTrace);
                #endregion
            }
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Merge order is G over Y over N. Example: "Y" and "G" give "G", "N" and "Y" give "Y".
        /// Equal values keep origValue's casing. For any other origValue, availValue wins. Throws
        /// on null input.
        /// </summary>
        public void processPrivilegeValues(string origValue, string availValue, out string value)
        {
            if (origValue.ToUpperInvariant().Equals(availValue.ToUpperInvariant())) value = origValue;
            else
            {
                if (origValue.ToUpperInvariant().Equals("G")) value = "G";
                else if (origValue.ToUpperInvariant().Equals("Y"))
                {
                    if (availValue.ToUpperInvariant().Equals("G")) value = "G";
                    else value = "Y";
                }
                else if (origValue.ToUpperInvariant().Equals("N"))
                {
                    value = availValue;
                }
                else
                    value = availValue;
            }
        }
    }
}
