/*
 * Builds the ALTER script for a DB2 view and reshapes the view's privilege XML. GetAlterDDL
 * compares the old and new view on normalized definition text, check option, schema and name. Any
 * difference gives a drop script followed by a create script. Only when no such script results
 * does it ask the connection's trigger and view-privilege providers for trigger and grant/revoke
 * changes. GetComments makes a COMMENT ON TABLE statement from the view's comment.
 * GetXmlDbObjectDetailsDeep takes the base XML for a view and merges PRIVILEGEVIEW rows that share
 * a grantee and grantee type, combining each flag through processPrivilegeValues, where G outranks
 * Y and Y outranks any other value.
 */
using System;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;

using System.Xml;
using IBM.Data.DB2;

using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Summary description for VSViewDB2.
	/// </summary>
	public class VSViewDB2 : VSView
	{
		/// <summary>
		/// Passes the connection to the base view provider; the deployment methods below read it
		/// back through VsConnectionInst.
		/// </summary>
		public VSViewDB2(VSConnection vsConnection) : base (vsConnection)
        {
        }

		public override bool DeployMSWebService(string schemaName, string objectName)
		{
			// Schema and name are joined into the select as given, so any quoting a name needs
			// must already be in them; only the command's underlying DbCommandInst goes to the
			// provider.
			VSCommand cmd = this.VsConnectionInst.CreateCommand("select * from " + schemaName + "." + objectName + ""); 
			return this.VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, cmd.DbCommandInst);
		}

        public override bool DeployIBMWebService(string schemaName, string objectName)
        {
            // Same select-all command as DeployMSWebService, handed to the connection's
            // IBMWebServiceProvider instead; the names come as the catalog has them, so they are
            // delimited here.
            VSCommand cmd = this.VsConnectionInst.CreateCommand("select * from " + SQLIdentifierFormatter.FormatModelIdentifier(schemaName) + "." + SQLIdentifierFormatter.FormatModelIdentifier(objectName));
            return this.VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, cmd.DbCommandInst);
        }

        /// <summary>
        /// Normalizes view text so two definitions can be compared; a null or whitespace-only
        /// definition returns an empty string.
        /// </summary>
        private string GetCheckOption(string viewdefinition)
        {
            string newViewText = "";
            
            if (viewdefinition != null)
            {
                // The while acts as an if: the break at its end means the body runs at most once,
                // and never for blank text.
                while (viewdefinition.Trim().Length > 0)
                {
                    newViewText = viewdefinition.ToUpper();
                    // The index comes from the upper-cased copy but the cut is taken from the
                    // original, so the text keeps its own case while anything before the first
                    // SELECT, such as a CREATE VIEW ... AS header, is dropped.
                    newViewText = viewdefinition.Substring(newViewText.IndexOf("SELECT"),viewdefinition.Length - newViewText.IndexOf("SELECT"));
                    
                    //#1133 - LUW Remove 'WITH [CASCADED | LOCAL] CHECK OPTION' from SQL
                    newViewText = newViewText.Replace("WITH CASCADED  CHECK OPTION", "");
                    // Replace is case-sensitive, so only these exact upper-case, double-spaced
                    // forms are removed; example: "select a from t WITH LOCAL  CHECK OPTION"
                    // becomes "select a from t " before trimming.
                    newViewText = newViewText.Replace("WITH LOCAL  CHECK OPTION", "");
                    break;
                }
                //#760 - Force to remove line break from select statement.
                newViewText = newViewText.Replace("\r\n", "");
                // Line breaks are removed, not replaced by spaces, so "a\nfrom t" becomes "afrom
                // t"; both sides of a comparison get the same treatment.
                newViewText = newViewText.Replace("\n", "");
                newViewText = newViewText.Trim();
            }
            
            return newViewText;
        }

        /// <summary>
        /// Returns the ALTER sql for the Object
        /// </summary>
        /// <param name="oldObj">Old Object</param>
        /// <param name="newObj">New Object</param>
        /// <returns></returns>
        public override string GetAlterDDL(IView oldObj, IView newObj)
        {
            string createSQL = "";
            string dropSQL = "";
            string alterSQL = "";
            // Both arguments are expected to be View instances, since their members are read
            // directly below without a null test.
            IBM.Data.Tools.BravoZa.View oldView = oldObj as IBM.Data.Tools.BravoZa.View;
            IBM.Data.Tools.BravoZa.View newView = newObj as IBM.Data.Tools.BravoZa.View;
            //#707 - Handle NULL exception
            if (oldView.Definition != null)
            {                
                //#114840	 - if view have difference then DROP and CREATE else nothing.
                if (GetCheckOption(oldView.Definition.Trim()) != GetCheckOption(newView.Definition.Trim())
                    || oldView.CheckOption.Trim().ToUpper() != newView.CheckOption.Trim().ToUpper()
                    || oldView.Schema != newView.Schema
                    || oldView.Name.Trim() != newView.Name.Trim())
                {
                    //#707 - Handle NULL exception
                    if (oldView.Name.Length == 0 && newView.Name.Length > 0)
                    {
                        // When the old view has no name but the new one has, the drop is built
                        // from the new object, so the DROP names the same view the CREATE then
                        // makes.
                        oldObj = newObj;
                    }
                    // Reached when definitions differ after GetCheckOption, check options differ
                    // ignoring case and outer spaces, schemas differ exactly, or trimmed names
                    // differ; an old view with a null Definition never takes this path.
                    dropSQL = GetDropDDL(oldObj);
                    createSQL = GetCreateDDL(newObj);
                    // BgenNewLine only decides whether a line break separates the drop and create
                    // scripts.
                    if (BgenNewLine)
                        alterSQL = dropSQL + "\r\n" + createSQL;
                    else
                        alterSQL = dropSQL + createSQL;
                }
            }

            // Trigger and privilege changes are generated only when no drop and create script was
            // produced; otherwise the drop and create script is returned alone.
            if (alterSQL == null || alterSQL.Trim() == "")
            {
                //Generate the alter statement for the triggers of the view.
                string strTriggerSQL = GenerateTriggerAlterStatement(oldView, newView);
                if (strTriggerSQL != null && strTriggerSQL.Trim() != "")
                {
                    alterSQL += strTriggerSQL;
                }
                //Checking for Difference in Grant/Revoke
                string strGrantRevokeSQL = GenerateGrantRevokeAlterStatement(oldView, newView);

                if (strGrantRevokeSQL != null && strGrantRevokeSQL.Trim().Length > 0)
                {
                    // The grant/revoke script is joined after a line break even when no trigger
                    // script came before, so the result can begin with it.
                    alterSQL = alterSQL + "\r\n" + strGrantRevokeSQL;
                }
            }
			return alterSQL;
		}

        /// <summary>
        /// Function to generate the SQL for Alteration of TRIGGERS on existing view.
        /// </summary>
        /// <param name="oldObject">Object containing the information of original view</param>
        /// <param name="newObj">Object containing the information of new updated view</param>
        /// <returns></returns>
        private string GenerateTriggerAlterStatement(IBM.Data.Tools.BravoZa.View oldObject, IBM.Data.Tools.BravoZa.View newObj)
        {
            // Stays null when the new view's parent is not a DataConn, the connection or trigger
            // provider is missing, or anything throws; the caller treats null and blank the same.
            string triggerAlterSQL = null;
            try
            {
                // The trigger provider is reached only through the new view's parent connection,
                // and the explicit cast to Core throws into the catch below if the view is not
                // one.
                DataConn dataconn = ((Core)newObj).Parent as DataConn;
                if (dataconn != null && dataconn.VsConnInst != null)
                {
                    VSTrigger triggerProvider = dataconn.VsConnInst.TriggerObjectProvider;
                    if (triggerProvider != null)
                    {
                        // The provider receives the old and new trigger lists and does the actual
                        // comparison.
                        triggerAlterSQL = triggerProvider.GenerateAlterStatement(oldObject.ListOfTriggers, newObj.ListOfTriggers);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Only the stack trace is written, at the VSVIEW error level, and null is
                // returned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSVIEW).TraceError, ex.StackTrace);
            }
            return triggerAlterSQL;
        }

        /// <summary>
        /// Function to generate the SQL for Alteration of Grant/Revoke privileges on existing view.
        /// </summary>
        /// <param name="oldObject">Object containing the information of original view</param>
        /// <param name="newObj">Object containing the information of new updated view</param>
        /// <returns></returns>
        private string GenerateGrantRevokeAlterStatement(IBM.Data.Tools.BravoZa.View oldObject, IBM.Data.Tools.BravoZa.View newObj)
        {
            // Starts as an empty string, so every skipped or failed case returns "" rather than
            // null.
            string strGrantRevoke = "";
            // The privilege provider comes from the new view's parent connection; any exception
            // while reaching or calling it lands in the catch and leaves the result empty.
            DataConn dbConn = newObj.Parent as DataConn;
            try
            {
                //If Create/Alter I-Menu navigation then Updated privilege exist then process further.
                if (oldObject.Privileges != null && newObj.Privileges!=null)
                {
                    //Only when updated privileges exist the privileges statement is generated. In any other case return "".
                    if (newObj.Privileges.Count > 0)
                    {
                        // The provider receives the old list, the new list and the new view
                        // itself, and its output becomes the whole result.
                        if (dbConn.VsConnInst.PrivilegeViewObjectProvider != null)
                            strGrantRevoke += dbConn.VsConnInst.PrivilegeViewObjectProvider.GetGrantRevokeStatement(oldObject.Privileges, newObj.Privileges,newObj);
                    }
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError, ex.StackTrace);
            }
            return strGrantRevoke;
        }

        #region Get Comments DDL
        /// <summary>
        /// Returns null when the view has no comment or only a blank one, otherwise a single
        /// COMMENT ON TABLE statement.
        /// </summary>
        public string GetComments(IBM.Data.Tools.BravoZa.IView dbObject)
        {
            string commentDDL = null;
            string comment = null;
            string strSchema = "";
            string strRemarks = "";
            IBM.Data.Tools.BravoZa.View view = dbObject as IBM.Data.Tools.BravoZa.View;
            comment = view.Comment;
            strRemarks = view.Name;
            strSchema = view.Schema;
            if (comment != null)
            {
                // Runs at most once because of the break; its condition skips whitespace-only
                // comments.
                while (comment.Trim().Length != 0)
                {
                    if (BgenNewLine)
                    {
                        // commentDDL is still null here, and null concatenates as empty, so with
                        // BgenNewLine the result starts with the two line breaks.
                        commentDDL += "\r\n\r\n";
                    }
                    // Schema and view name go through NameFormatter, and single quotes in the
                    // comment are doubled to stay inside the literal; example: It's new becomes
                    // 'It''s new'.
                    commentDDL += "COMMENT ON TABLE " + IBM.Data.Tools.db2vcmui.nongui.utilities.NameFormatter.FormatName(strSchema, strRemarks, null) + " IS " + "'" + comment.Replace("'", "''") + "'";
                    break;
                }
            }
            return commentDDL;
        }
        #endregion

        /// <summary>
        /// Returns the base XML with PRIVILEGEVIEW rows merged so each grantee and grantee-type
        /// pair appears once.
        /// </summary>
        public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
        {
            string retXmlString = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
            XmlDocument retDoc = new XmlDocument();
            // LoadXml runs outside the try, so base XML that fails to parse throws to the caller;
            // only failures while merging are caught below.
            retDoc.LoadXml(retXmlString);
            try
            {
                XmlNode privNode = null;
                privNode = retDoc.SelectSingleNode("VIEW/PRIVILEGEVIEWS");
                string privnodevalue = "";

                if (privNode != null)
                {
                    privnodevalue = privNode.OuterXml;
                    XmlDocument xmlDoc = new XmlDocument();
                    // The privilege block is copied into its own document and merged there; retDoc
                    // is changed only after every row has been processed.
                    xmlDoc.LoadXml(privnodevalue);
                    XmlNodeList nodeList = xmlDoc.SelectNodes("PRIVILEGEVIEWS/" + "PRIVILEGEVIEW");
                    // The count is fixed before merging starts, so indexes up to numNodes keep
                    // being visited after rows are removed.
                    int numNodes = nodeList.Count;
                    for (int i = 0; i < numNodes; i++)
                    {
                        string strControl = null;
                        string strDelete = null;
                        string strInsert = null;
                        string strSelect = null;
                        string strUpdate = null;
                        XmlNode parentNode = null;
                        parentNode = nodeList[i] as XmlNode;
                        //Skip missing nodes and nodes already merged into an earlier one
                        if (parentNode == null || parentNode.ParentNode == null)
                        {
                            continue;
                        }
                        string orig_value;
                        string avail_value;
                        string strGrantee = null;
                        string strGranteetype = null;

                        XmlNode granteeNode = null;
                        // Grantee and type are read as InnerXml, so the match below compares the
                        // markup text exactly, case included.
                        granteeNode = parentNode.SelectSingleNode("GRANTEE");
                        if (granteeNode != null)
                        {
                            strGrantee = granteeNode.InnerXml;
                        }

                        XmlNode granteeTypeNode = null;
                        granteeTypeNode = parentNode.SelectSingleNode("GRANTEETYPE");
                        if (granteeTypeNode != null)
                        {
                            strGranteetype = granteeTypeNode.InnerXml;
                        }

                        //starting the for loop
                        for (int k = i + 1; k < numNodes; k++)
                        {
                            string strGranteetype1 = null;
                            string strGrantee1 = null;
                            XmlNode childNode = null;
                            childNode = nodeList[k] as XmlNode;
                            if (childNode == null)
                            {
                                continue;
                            }
                            XmlNode granteeNodeChild = null;
                            granteeNodeChild = childNode.SelectSingleNode("GRANTEE");
                            if (granteeNodeChild != null)
                            {
                                strGrantee1 = granteeNodeChild.InnerXml;
                            }
                            XmlNode granteeTypeNodeChild = null;
                            granteeTypeNodeChild = childNode.SelectSingleNode("GRANTEETYPE");
                            if (granteeTypeNodeChild != null)
                            {
                                strGranteetype1 = granteeTypeNodeChild.InnerXml;
                            }

                            // A later row matches only when both grantee and grantee type equal
                            // this row's; its CONTROL, DELETE, INSERT, SELECT and UPDATE flags are
                            // then folded into this row.
                            if ((strGrantee.Equals(strGrantee1)) && (strGranteetype.Equals(strGranteetype1)))
                            {

                                avail_value = null;
                                orig_value = null;
                                childNode = null;
                                // For each flag the kept row's value is orig and the later row's
                                // is avail; the combined value is written back only when the later
                                // row has that element.
                                childNode = parentNode.SelectSingleNode("Control".ToUpper());
                                if (childNode != null)
                                {
                                    orig_value = childNode.InnerText;
                                }
                                childNode = null;
                                childNode = nodeList[k].SelectSingleNode("Control".ToUpper());
                                if (childNode != null)
                                {
                                    avail_value = childNode.InnerText;
                                    // Example: kept G with later Y stays G; kept Y with later G
                                    // becomes G; kept N with later Y becomes Y.
                                    processPrivilegeValues(orig_value, avail_value, out strControl);
                                    parentNode.SelectSingleNode("Control".ToUpper()).InnerText = strControl;
                                }
                                orig_value = null;
                                avail_value = null;
                                childNode = null;
                                childNode = parentNode.SelectSingleNode("Delete".ToUpper());
                                if (childNode != null)
                                {
                                    orig_value = childNode.InnerText;
                                }
                                childNode = null;
                                childNode = nodeList[k].SelectSingleNode("Delete".ToUpper());
                                if (childNode != null)
                                {
                                    avail_value = childNode.InnerText;
                                    processPrivilegeValues(orig_value, avail_value, out strDelete);
                                    parentNode.SelectSingleNode("Delete".ToUpper()).InnerText = strDelete;
                                }
                                orig_value = null;
                                avail_value = null;
                                childNode = null;
                                childNode = parentNode.SelectSingleNode("Insert".ToUpper());
                                if (childNode != null)
                                {
                                    orig_value = childNode.InnerText;
                                }
                                childNode = null;
                                childNode = nodeList[k].SelectSingleNode("Insert".ToUpper());
                                if (childNode != null)
                                {
                                    avail_value = childNode.InnerText;
                                    processPrivilegeValues(orig_value, avail_value, out strInsert);
                                    parentNode.SelectSingleNode("Insert".ToUpper()).InnerText = strInsert;
                                }
                                orig_value = null;
                                avail_value = null;
                                childNode = null;
                                childNode = parentNode.SelectSingleNode("Select".ToUpper());
                                orig_value = childNode.InnerText;
                                childNode = null;
                                childNode = nodeList[k].SelectSingleNode("Select".ToUpper());
                                if (childNode != null)
                                {
                                    avail_value = childNode.InnerText;
                                    processPrivilegeValues(orig_value, avail_value, out strSelect);
                                    parentNode.SelectSingleNode("Select".ToUpper()).InnerText = strSelect;
                                }
                                orig_value = null;
                                avail_value = null;
                                childNode = null;
                                childNode = parentNode.SelectSingleNode("Update".ToUpper());
                                if (childNode != null)
                                {
                                    orig_value = childNode.InnerText;
                                }
                                childNode = null;
                                childNode = nodeList[k].SelectSingleNode("Update".ToUpper());
                                if (childNode != null)
                                {
                                    avail_value = childNode.InnerText;
                                    processPrivilegeValues(orig_value, avail_value, out strUpdate);
                                    parentNode.SelectSingleNode("Update".ToUpper()).InnerText = strUpdate;
                                }
                                // Removing the later row after its flags are folded in leaves one
                                // row per grantee; three rows for one grantee all fold into the
                                // first in order, each merge seeing the result of the previous
                                // one.
                                nodeList[k].ParentNode.RemoveChild(nodeList[k]);
                            }//End of if ( (strGrantee.Equals(strGrantee1)) && (strGranteetype.Equals(strGranteetype1)) )

                        }//End of for loop(2)
                    }//End of for (int i = 0; i < numNodes; i++)
                    // The original block is removed and the merged copy is appended as the last
                    // child of VIEW, so it can end up in a different position among VIEW's
                    // children.
                    retDoc.SelectSingleNode("VIEW/PRIVILEGEVIEWS").ParentNode.RemoveChild(retDoc.SelectSingleNode("VIEW/PRIVILEGEVIEWS"));
                    // A node from xmlDoc must be imported, with its whole subtree, before it can
                    // be appended to retDoc.
                    XmlNode tempNode = retDoc.ImportNode(xmlDoc.DocumentElement, true);
                    XmlNode root = retDoc.SelectSingleNode("VIEW");
                    if (root != null)
                    {
                        root.AppendChild(tempNode);
                    }

                }
                else
                {
                    // With no PRIVILEGEVIEWS block, the base string is returned exactly as it
                    // came.
                    return retXmlString;
                }
            }
            catch (System.Exception e)
            {
                // A failure during merging leaves retDoc untouched, so its OuterXml, the base XML
                // reserialized, is returned below.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError, "Error in massaging xml for duplicates for Privileges in VSViewDB2 ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSPRIVILEGE).TraceError, e.Message);
            }
            return retDoc.OuterXml;
        }
        /// <summary>
        /// Combines two values of one privilege flag, ignoring case. Equal values keep the first as
        /// written. A first value of G wins. A first value of Y gives G only if the second is G.
        /// Any other first value gives way to the second. Both values must be non-null, since
        /// ToUpper is called on each.
        /// </summary>
        public void processPrivilegeValues(string origValue, string availValue, out string value)
        {

            if (origValue.ToUpper().Equals(availValue.ToUpper()))
            {
                value = origValue;
            }
            else if (origValue.ToUpper().Equals("G"))
            {
                value = "G";
            }
            else if (origValue.ToUpper().Equals("Y"))
            {
                if (availValue.ToUpper().Equals("G"))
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
                // Example: first N with second Y gives Y, while first Y with second N gives Y
                // through the branch above.
                value = availValue;
            }
        }
    }
}
