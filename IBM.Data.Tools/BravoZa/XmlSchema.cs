/*
 * Builds an XML schema model object from an XML string whose XmlSchema root holds OBJNAME,
 * OBJSCHEMA, TEXT and optional REMARKS and PRIVILEGEVIEWS elements. The parameterized constructors
 * and SetXML all go through setXMLForObject. That method sets the names, source text and comment,
 * applies the clone rename when asked, and hands the PRIVILEGEVIEWS fragment to
 * SetPrivilegesSetXML to rebuild ListOfPrivileges. Privilege flags become localized strings
 * through translateToPrivilegeValue. The remaining members cast Parent to DataConn and forward UI
 * property, view and privilege work to providers on its connection instance, so Parent must be a
 * DataConn before they are called.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Xml;
using System.Data;



using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Represents XMLSchema object.
    /// </summary>
    [GuidAttribute("7AD9B9CF-8657-4c04-A7F4-4B6F3F748226")]
    public class XmlSchema : ColumnsCore, IXmlSchema
    {
        /// <summary>
        /// Shared by every XmlSchema instance and incremented once per clone rename, so successive
        /// clones get increasing suffixes even when they come from different source objects;
        /// XmlSchemaComponent declares its own separate counter.
        /// </summary>
        public static int m_CloneNum = 1;

        /// <summary>
        /// Backing field for XmlSource; it is passed by ref to the cleanup routine, so the stored
        /// text itself is rewritten rather than a copy.
        /// </summary>
        private string m_XmlSource;
        
        /// <summary>
        /// Implements default constructor for XmlSchema class.
        /// </summary>
        public XmlSchema()
        {
        }

        /// <summary>
        /// Reports the object as changed on every call, whatever orig holds, so a comparison
        /// against an original never finds it unchanged.
        /// </summary>
        public override bool IsDirty(Core orig)
        {
            return true;
        }

        /// <summary>
        /// Implements parameterized constructor for XmlSchema class.
        /// </summary>
        /// <param parameterName="xmlString">input parameters xml string</param>
        public XmlSchema(string xmlString, DesignerOpenMode mode)
        {
            // Entry is traced under the InsideDebug switch but exit under the BravoZa switch, and
            // a blank string returns before the exit trace is written.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BravoZaInsideDebug).TraceInfo);

            // Null, empty or whitespace-only input leaves every property at its default and never
            // reaches LoadXml.
            if (null == xmlString || 0 == xmlString.Trim().Length)
            {
                return;
            }

            setXMLForObject(xmlString, mode);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
        }

        /// <summary>
        /// Always parses in New mode, so loading through SetXML never applies the clone rename.
        /// </summary>
        public override void SetXML(string xml)
        {
            //we are sure of the xml case here
            setXMLForObject(xml, DesignerOpenMode.New);
        }

        /// <summary>
        /// Copies the parsed values into this object. Malformed XML, or a missing OBJNAME,
        /// OBJSCHEMA or TEXT element, throws out of this method, because those reads sit outside
        /// any try block; only REMARKS and PRIVILEGEVIEWS are read inside guarded blocks.
        /// </summary>
        private void setXMLForObject(string xml, Core.DesignerOpenMode mode)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BravoZaInsideDebug).TraceInfo);

            VsaiDB2Trace.FncEntry(438);

            XmlDocument xmlDoc = new XmlDocument();
            string xmlLoad = xml;
            xmlDoc.LoadXml(xmlLoad);

            XmlNode nodeConstraint = xmlDoc.SelectSingleNode("XmlSchema");

            //XmlSchema are case unspecific. So, the names are case insensitive.
            Name = SQLIdentifierFormatter.FormatModelIdentifier(xmlDoc.SelectSingleNode("XmlSchema/OBJNAME").InnerXml);
            SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(xmlDoc.SelectSingleNode("XmlSchema/OBJSCHEMA").InnerXml);
            // Comment is reset first so that reloading from XML without a REMARKS element clears
            // an earlier comment instead of keeping it.
            Comment = "";

            // Assigning through the property runs the special-character cleanup on the raw TEXT
            // content.
            this.XmlSource = xmlDoc.SelectSingleNode("XmlSchema/TEXT").InnerXml;

            // Renaming happens after Name is formatted, so with the counter at 1 a clone of schema
            // S becomes S1, and the next clone of any schema gets the suffix 2.
            if (mode == DesignerOpenMode.Clone)
            {
                RenameObjectsForClone();
            }
            //update the other parameters
            //In case no such node or if tag value doesn't exist, ignore the exception and proceed
            try
            {
                // REMARKS is optional; without it Comment stays empty, and any exception here is
                // only traced under sub-id 1 so parsing goes on to the privileges.
                if(xmlDoc.SelectSingleNode("XmlSchema/REMARKS") != null)
                    Comment = xmlDoc.SelectSingleNode("XmlSchema/REMARKS").InnerXml;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceError, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(438, 1, e.StackTrace);
            }

            try
            {
                // OuterXml is passed rather than InnerXml because SetPrivilegesSetXML selects from
                // PRIVILEGEVIEWS as the document root; a missing element leaves the current
                // privilege list untouched.
                XmlNode nodePrivilegeViews = xmlDoc.SelectSingleNode("XmlSchema/PRIVILEGEVIEWS");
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
                VsaiDB2Trace.FncData(438, 2, e.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
        }

        /// <summary>
        /// Appends the shared counter to the current Name and then increments it; calling it twice
        /// on one object appends two suffixes, so S becomes S1 and then S12.
        /// </summary>
        public void RenameObjectsForClone()
        {
            Name = Name + (m_CloneNum++);
        }
        /// <summary>
        /// Rebuilds ListOfPrivileges from a PRIVILEGEVIEWS fragment, one Privilege per
        /// PRIVILEGEVIEW child. Blank input returns before the list is cleared, so old entries
        /// stay. Any exception, including one from malformed XML, is traced under id 437 and
        /// swallowed, which leaves the entries added before the failure in the list.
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
                        // Child element names are upper case (SELECT, INSERT and so on) while the
                        // SortedList keys keep mixed case; an absent element adds no key, so a
                        // privilege holds only the operations present in the XML.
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

                        // A grantee type of U, or a missing or blank GRANTEETYPE, marks a user;
                        // any other value, such as G, sets IsUser false. The comparison trims and
                        // ignores case.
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
                VsaiDB2Trace.FncData(437, 1, e.StackTrace);
            }
        }
        /// <summary>
        /// Maps one privilege flag to a localized display string. Y gives PRIVILEGE_YES, G gives
        /// PRIVILEGE_GRANT, and anything else, including N or an empty value, gives PRIVILEGE_NO.
        /// Matching trims and ignores case, and only null input returns null.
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
        /// Returns the list from the connection's PrivilegeViewObjectProvider, or null when Parent
        /// is null or the connection instance or its feature list is not set. A Parent of another
        /// type makes the cast throw.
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

        /// <summary>
        /// Implements OverloadConstructor for xmlschema class.
        /// </summary>
        /// <param parameterName="xmlString">input parameters xml string</param>
        public XmlSchema(string xmlString)
        {
            // Unlike the two-argument constructor, both entry and exit are traced under the
            // BravoZa switch; otherwise it acts like passing DesignerOpenMode.New.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);

            if (null == xmlString || 0 == xmlString.Trim().Length)
            {
                return;
            }

            setXMLForObject(xmlString, DesignerOpenMode.New);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BravoZa).TraceInfo);
        }

        #region Properties

        /// <summary>
        /// Excluded from XML serialization; the getter runs the cleanup again before returning, so
        /// the text comes back cleaned however the field was set.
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
            return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Returns the UI Property Instance to be used on the UI
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass GetUIPropertyInst()
        {
            //return the UIPropertyInstance
            return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIPropertiesInst;
        }

        /// <summary>
        /// Asks the views folder provider to create a new parameter property instance, then returns
        /// that provider's instance; the create call comes first so the fresh object is the one
        /// returned.
        /// </summary>
        public virtual UIPropertyClass CreateUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ViewsFolderProvider.CreateUIParamPropertyInst();

            return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Passes this object to the views folder provider for initialization, then returns the
        /// provider's parameter property instance.
        /// </summary>
        public override IBM.Data.Tools.Property.UIPropertyClass InitializeUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ViewsFolderProvider.InitializeUIParamPropertyInst(this);

            return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// Delegates to the views folder provider; Parent must be a DataConn with VsConnInst set,
        /// since neither is checked here.
        /// </summary>
        public System.Data.DataTable ExecuteView(string schemaName, string uniqueName)
        {            
            return ((DataConn)(Parent)).VsConnInst.ViewsFolderProvider.ExecuteView(schemaName, uniqueName);
        }

        /// <summary>
        /// Sends the edited DataSet to the views folder provider under the given schema and unique
        /// name.
        /// </summary>
        public void UpdateView(string schemaName, string uniqueName, System.Data.DataSet dsToUpdate)
        {
            ((DataConn)(Parent)).VsConnInst.ViewsFolderProvider.UpdateView(schemaName, uniqueName, dsToUpdate);
        }
       
        #endregion
    }
}
