/*
 * Builds a view-style model object from an XML string whose VIEW root holds TABNAME, TABSCHEMA,
 * TEXT and VIEWCHECK, plus optional REMARKS, TRIGGERS and PRIVILEGEVIEWS elements. The
 * parameterized constructor and SetXML both go through setXMLForObject. That method sets the
 * names, source text and check option and applies the clone rename. It then passes the TRIGGERS
 * fragment to SetTriggersXML and the PRIVILEGEVIEWS fragment to SetPrivilegesSetXML. Privilege
 * flags become localized strings via translateToPrivilegeValue, and getSQLFromCreate strips a
 * CREATE VIEW statement down to its body. UI property and view calls go through the parent
 * DataConn's connection instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml;
using System.Data;

using System.Text.RegularExpressions;


using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Represents XMLSchema object.
    /// </summary>
    [GuidAttribute("5FCAAF4B-5D47-4c45-AE3B-A6ADA0312DD2")]
    public class XmlSchemaComponent : ColumnsCore, IXmlSchemaComponent
    {
        /// <summary>
        /// Clone counter shared by every XmlSchemaComponent and separate from the one in XmlSchema;
        /// each rename uses one value and advances it.
        /// </summary>
        public static int m_CloneNum = 1;

        /// <summary>
        /// Backing field for XmlSource, rewritten in place by the cleanup routine through its ref
        /// parameter.
        /// </summary>
        private string m_XmlSource;
        /// <summary>
        /// Starts as None, the same value a VIEWCHECK of N produces, so an object never loaded from
        /// XML reports None.
        /// </summary>
        private string m_Chk = "None";

        /// <summary>
        /// Implements default constructor for XmlSchema class.
        /// </summary>
        public XmlSchemaComponent()
        {
        }

        /// <summary>
        /// Reports the object as changed on every call, regardless of orig.
        /// </summary>
        public override bool IsDirty(Core orig)
        {
            return true;
        }

        /// <summary>
        /// Implements parameterized constructor for XmlSchema class.
        /// </summary>
        /// <param parameterName="xmlString">input parameters xml string</param>
        public XmlSchemaComponent(string xmlString, DesignerOpenMode mode)
        {
            // A blank string returns before the exit trace and leaves every property at its
            // default.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
            if (null == xmlString || 0 == xmlString.Trim().Length)
            {
                return;
            }

            setXMLForObject(xmlString, mode);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
        }

        /// <summary>
        /// Always uses New mode, so SetXML never renames for cloning.
        /// </summary>
        public override void SetXML(string xml)
        {
            //we are sure of the xml case here
            setXMLForObject(xml, DesignerOpenMode.New);
        }

        /// <summary>
        /// Reduces a CREATE VIEW statement to the text that follows the view name. It deletes the
        /// qualified or bare name, the CREATE VIEW keywords and any WITH ... CHECK OPTION clause.
        /// Null or blank input gives an empty string, and text without CREATE VIEW in any case
        /// comes back unchanged. Every occurrence of each piece is removed, not only the first.
        /// </summary>
        private string getSQLFromCreate(string sql)
        {
            string sqlText = "";

            //Get the SQL from create statement.
            if (null != sql && 0 < sql.Trim().Length)
            {
                sqlText = sql;

                //we don't do anything in case not create view statement
                if (-1 == sql.ToUpperInvariant().IndexOf("CREATE VIEW"))
                {
                    return sqlText;
                }

                // The combined name is escaped before use as a regex pattern, so characters in the
                // names that are special in regex match literally.
                string regexToReplace = Regex.Escape(IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.CombineTheNames(SchemaName, Name, null));
                // The presence test is case-sensitive while the replacement ignores case; when the
                // combined schema and name is not found exactly as written, only the bare Name is
                // removed.
                if (Regex.Match(sqlText, regexToReplace).Length > 0)
                {
                    sqlText = Regex.Replace(sqlText, regexToReplace, "", RegexOptions.IgnoreCase);
                }
                else
                {
                    sqlText = Regex.Replace(sqlText, Regex.Escape(Name), "", RegexOptions.IgnoreCase);
                }
                // The pattern has a single literal space, so only CREATE VIEW written with exactly
                // one space between the words is removed; the IndexOf check above has the same
                // requirement.
                sqlText = Regex.Replace(sqlText, "create view", "", RegexOptions.IgnoreCase);

                //cleanup the check options
                sqlText = Regex.Replace(sqlText, "WITH CASCADED CHECK OPTION", "", RegexOptions.IgnoreCase);
                sqlText = Regex.Replace(sqlText, "WITH LOCAL CHECK OPTION", "", RegexOptions.IgnoreCase);
                sqlText = Regex.Replace(sqlText, "WITH CHECK OPTION", "", RegexOptions.IgnoreCase);
            }

            return sqlText;
        }

        /// <summary>
        /// Parses the VIEW document into this object. Malformed XML, or a missing TABNAME,
        /// TABSCHEMA, TEXT or VIEWCHECK element, throws out of this method because those reads sit
        /// outside any try block. Remarks, triggers and privileges are each guarded by their own
        /// try block, so a failure in one does not stop the next.
        /// </summary>
        private void setXMLForObject(string xml, Core.DesignerOpenMode mode)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);

            VsaiDB2Trace.FncEntry(440);

            XmlDocument xmlDoc = new XmlDocument();
            string xmlLoad = xml;
            xmlDoc.LoadXml(xmlLoad);

            XmlNode nodeConstraint = xmlDoc.SelectSingleNode("VIEW");

            //Views are case unspecific. So, the names are case insensitive.
            Name = SQLIdentifierFormatter.FormatModelIdentifier(xmlDoc.SelectSingleNode("VIEW/TABNAME").InnerXml);
            SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(xmlDoc.SelectSingleNode("VIEW/TABSCHEMA").InnerXml);
            // Comment is cleared before the optional REMARKS read so a reload without REMARKS does
            // not keep an earlier comment.
            Comment = "";

            // Assigning through the property runs the special-character cleanup on the raw TEXT
            // content.
            this.XmlSource = xmlDoc.SelectSingleNode("VIEW/TEXT").InnerXml;

            string chk = xmlDoc.SelectSingleNode("VIEW/VIEWCHECK").InnerXml;

            // VIEWCHECK is compared after upper-casing but without trimming. N gives None, C gives
            // Cascaded, and both L and Y give Local. Any other value, such as L with a leading
            // space, leaves Checkoption as it was before this load.
            if (chk.ToUpperInvariant() == "N")
                Checkoption = "None";
            if (chk.ToUpperInvariant() == "C")
                Checkoption = "Cascaded";
            if (chk.ToUpperInvariant() == "L")
                Checkoption = "Local";
            if (chk.ToUpperInvariant() == "Y")
                Checkoption = "Local";

            
            // Renaming happens after Name is formatted and before triggers and privileges load;
            // with the counter at 1, a clone of view V becomes V1.
            if (mode == DesignerOpenMode.Clone)
            {
                RenameObjectsForClone();
            }
            //update the other parameters
            //In case no such node or if tag value doesn't exist, ignore the exception and proceed
            try
            {
                // REMARKS is optional; without it Comment stays empty, and any exception is only
                // traced under sub-id 1.
                if (xmlDoc.SelectSingleNode("VIEW/REMARKS") != null)
                    Comment = xmlDoc.SelectSingleNode("VIEW/REMARKS").InnerXml;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceError, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(440, 1, e.StackTrace);
            }

            try
            {
                // The TRIGGERS OuterXml is handed on with the parent connection and open mode. If
                // Parent is not a DataConn, the cast throws here and the exception is traced under
                // sub-id 2, and privilege loading still runs.
                XmlNode nodeViewCheck = xmlDoc.SelectSingleNode("VIEW/TRIGGERS");
                string nodeViewCheckXML = "";
                if (nodeViewCheck != null)
                {
                    nodeViewCheckXML = nodeViewCheck.OuterXml;
                    DataConn conn = (DataConn)Parent;
                    SetTriggersXML(nodeViewCheckXML, conn, mode);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceError, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(440, 2, e.StackTrace);
            }

            try
            {

                // Privileges load last and their failures are traced under sub-id 3; a missing
                // PRIVILEGEVIEWS element leaves the current list untouched.
                XmlNode nodePrivilegeViews = xmlDoc.SelectSingleNode("VIEW/PRIVILEGEVIEWS");
                string nodePrivilegeViewsXML = "";
                if (nodePrivilegeViews != null)
                {
                    nodePrivilegeViewsXML = nodePrivilegeViews.OuterXml;
                    this.SetPrivilegesSetXML(nodePrivilegeViewsXML);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceError, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(440, 3, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
        }

        /// <summary>
        /// Appends the shared counter to the current Name and increments it, so two calls on view V
        /// give V1 and then V12.
        /// </summary>
        public void RenameObjectsForClone()
        {
            Name = Name + (m_CloneNum++);
        }
        /// <summary>
        /// Rebuilds ListOfPrivileges from a PRIVILEGEVIEWS fragment, one Privilege per
        /// PRIVILEGEVIEW child. Blank input returns before the list is cleared, so old entries
        /// remain. Exceptions are traced under id 439 and swallowed, which leaves any entries added
        /// before the failure in the list.
        /// </summary>
        public override void SetPrivilegesSetXML(string xml)
        {
            try
            {
                if (null == xml || 0 == xml.Trim().Length)
                {
                    return;
                }

                // format the xml so as to prepare the list objects from the xml.
                if (null != ListOfPrivileges && 0 != ListOfPrivileges.Count)
                {
                    ListOfPrivileges.Clear();
                }

                XmlDocument xmlDoc = new XmlDocument();
                string xmlLoad = xml;
                xmlDoc.LoadXml(xmlLoad);

                XmlNodeList nodesPrivilege = xmlDoc.SelectNodes("PRIVILEGEVIEWS/PRIVILEGEVIEW");

                IEnumerator enumPrivilege = nodesPrivilege.GetEnumerator();
                XmlNode nodePrivilege = null;

                while (enumPrivilege.MoveNext())
                {
                    XmlNode tmpNode = enumPrivilege.Current as XmlNode;
                    if (null != tmpNode)
                    {
                        Privilege privilege = new Privilege();

                        SortedList sortedList = new SortedList();
                        string granteeType = "";

                        nodePrivilege = null;
                        nodePrivilege = tmpNode.SelectSingleNode("GRANTEE");
                        if (null != nodePrivilege)
                        {
                            privilege.AuthName = SQLIdentifierFormatter.FormatModelIdentifier(nodePrivilege.InnerXml);
                        }

                        nodePrivilege = null;
                        // Element names are upper case while the SortedList keys keep mixed case;
                        // an absent element adds no key for that operation.
                        nodePrivilege = tmpNode.SelectSingleNode("Select".ToUpperInvariant());
                        if (null != nodePrivilege)
                        {
                            sortedList.Add("Select", translateToPrivilegeValue(nodePrivilege.InnerXml));
                        }

                        nodePrivilege = null;
                        nodePrivilege = tmpNode.SelectSingleNode("Insert".ToUpperInvariant());
                        if (null != nodePrivilege)
                        {
                            sortedList.Add("Insert", translateToPrivilegeValue(nodePrivilege.InnerXml));
                        }

                        nodePrivilege = null;
                        nodePrivilege = tmpNode.SelectSingleNode("Update".ToUpperInvariant());
                        if (null != nodePrivilege)
                        {
                            sortedList.Add("Update", translateToPrivilegeValue(nodePrivilege.InnerXml));
                        }

                        nodePrivilege = null;
                        nodePrivilege = tmpNode.SelectSingleNode("Delete".ToUpperInvariant());
                        if (null != nodePrivilege)
                        {
                            sortedList.Add("Delete", translateToPrivilegeValue(nodePrivilege.InnerXml));
                        }

                        nodePrivilege = null;
                        nodePrivilege = tmpNode.SelectSingleNode("Control".ToUpperInvariant());
                        if (null != nodePrivilege)
                        {
                            sortedList.Add("Control", translateToPrivilegeValue(nodePrivilege.InnerXml));
                        }

                        privilege.Privileges = sortedList;

                        nodePrivilege = null;
                        nodePrivilege = tmpNode.SelectSingleNode("GRANTEETYPE");
                        if (null != nodePrivilege)
                        {
                            granteeType = nodePrivilege.InnerXml.ToString();
                        }

                        // U, or a missing or blank GRANTEETYPE, marks a user; any other value sets
                        // IsUser false. The comparison trims and ignores case.
                        if (granteeType.Trim().ToUpperInvariant().Equals("U") || granteeType.Trim().ToUpperInvariant().Equals(""))
                        {
                            privilege.IsUser = true;
                        }
                        else
                        {
                            privilege.IsUser = false;
                        }

                        // Each parsed entry is set explicitly as not deleted and with the NONE
                        // action flag, whatever defaults Privilege has.
                        privilege.IsDeleted = false;
                        privilege.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();

                        ListOfPrivileges.Add(privilege);
                    }
                }

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZaPrivilege).TraceError, "Error in setting xml for Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZaPrivilege).TraceError, e.Message);
                VsaiDB2Trace.FncData(439, 1, e.StackTrace);
            }
        }
        /// <summary>
        /// Y maps to PRIVILEGE_YES, G to PRIVILEGE_GRANT, and any other non-null value, including N
        /// or empty, to PRIVILEGE_NO; matching trims and ignores case.
        /// </summary>
        private string translateToPrivilegeValue(string value)
        {
            if (null == value)
            {
                return null;
            }
            if (value.Trim().ToUpperInvariant().Equals("Y"))
            {
                return CNLS.loadString("PRIVILEGE_YES");
            }
            else if (value.Trim().ToUpperInvariant().Equals("G"))
            {
                return CNLS.loadString("PRIVILEGE_GRANT");
            }
            return CNLS.loadString("PRIVILEGE_NO");
        }
        /// <summary>
        /// Returns the connection's privilege list, or null when Parent is null or its connection
        /// instance or feature list is unset; a Parent of another type makes the cast throw.
        /// </summary>
        public override ArrayList GetPrivileges()
        {
            DataConn Conn = (DataConn)Parent;
            if (null != Conn && null != Conn.VsConnInst && null != Conn.VsConnInst.ListOfFeatures)
            {
                return Conn.VsConnInst.PrivilegeViewObjectProvider.GetPrivileges();
            }
            return null;
        }

        #region Properties
        /// <summary>
        /// Holds None, Cascaded or Local after loading. The setter stores any string unchecked, and
        /// the property is left out of XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Checkoption
        {
            get
            {
                return m_Chk;
            }
            set
            {
                m_Chk = value;
            }
        }
        /// <summary>
        /// The getter cleans the text again before returning, so it comes back cleaned however the
        /// field was set; excluded from XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string XmlSource
        {
            get
            {
                UIUtilities.CleanupSpecialChars(ref m_XmlSource);
                return m_XmlSource;
            }
            set
            {
                m_XmlSource = value;
                UIUtilities.CleanupSpecialChars(ref m_XmlSource);
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Returns 0 without using sql, as do the alter and drop overrides below.
        /// </summary>
        public override int ExecuteCreateObject(string sql)
        {
            return 0;

        }

        public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
        {

            return 0;
        }

        public override int ExecuteDropObject(string sql)
        {
            return 0;
        }

        /// <summary>
        /// Returns the UI Param Property Instance to be used on the UI
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass GetUIColumnPropertyInst()
        {
            //return the UIParamPropertyInstance
            return ((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Returns the UI Property Instance to be used on the UI
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass GetUIPropertyInst()
        {
            //return the UIPropertyInstance
            return ((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIPropertiesInst;
        }

        public virtual UIPropertyClass CreateUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ViewsFolderProvider.CreateUIParamPropertyInst();

            return ((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIParamPropertiesInst;
        }

        public override IBM.Data.Tools.Property.UIPropertyClass InitializeUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ViewsFolderProvider.InitializeUIParamPropertyInst(this);

            return ((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Fetches view data through XmlSchemaFolderProvider; Parent must be a DataConn with
        /// VsConnInst set, since neither is checked.
        /// </summary>
        public System.Data.DataTable ExecuteView(string schemaName, string uniqueName)
        {
            return ((DataConn)(Parent)).VsConnInst.XmlSchemaFolderProvider.ExecuteView(schemaName, uniqueName);
        }

        /// <summary>
        /// Sends the edited DataSet to XmlSchemaFolderProvider under the given schema and unique
        /// name.
        /// </summary>
        public void UpdateView(string schemaName, string uniqueName, System.Data.DataSet dsToUpdate)
        {
            ((DataConn)(Parent)).VsConnInst.XmlSchemaFolderProvider.UpdateView(schemaName, uniqueName, dsToUpdate);
        }
       
        #endregion
    }
}
