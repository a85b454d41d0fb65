/*
 * Models a database view inside the designer: its name, schema, defining SQL, check option,
 * comment, triggers and grantee privileges. setXMLForObject fills these from a VIEW XML document;
 * the constructors and SetXML all route through it, and it hands the PRIVILEGEVIEWS fragment to
 * SetPrivilegesSetXML. It also sets informixSupported, which later decides how privilege letters
 * are decoded. IsDirty and IsDirty_perf compare an edited copy against the original, using
 * getSQLFromCreate so that only the view body is compared. Create, alter, drop, query and update
 * calls are all passed through the parent connection's ViewsFolderProvider.
 */
using System;
using IBM.Data.Tools.Property;
using System.Xml;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Utilities.Common;
using System.Text.RegularExpressions;
using IBM.Data.Tools.Provider.Common;
using System.Collections;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Data;
namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// Summary description for View.
	/// </summary>
	[GuidAttribute("5FCAAF4B-5D47-4c45-AE3B-A6ADA0312DD2")]
	
	public class View: ColumnsCore, IView
	{
		/// <summary>
		/// Holds "None", "Cascaded" or "Local" once loaded from XML. A VIEWCHECK value other than
		/// N, C, L or Y leaves the previous value, which starts as "None".
		/// </summary>
		private string m_Chk = "None";
		private string m_SQL;
        /// <summary>
        /// Set only in setXMLForObject, and only when a connection is attached. SetPrivilegesSetXML
        /// reads it, so privilege XML must be parsed after the view XML for the flag to be current.
        /// </summary>
        private bool informixSupported = false;
		[XmlIgnore]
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
		[XmlIgnore]
		public string SQL
		{
			get
			{
				// The stored text is cleaned on every read as well as on every write, so callers
				// always see the cleaned form.
				UIUtilities.CleanupSpecialChars(ref m_SQL);
				return m_SQL;
			}
			set
			{
				m_SQL=value;
				UIUtilities.CleanupSpecialChars(ref m_SQL);
			}
		}		
		public View()
		{
			
		}
        /// <summary>
        /// Reports a change if the base columns differ, the check option differs, the view bodies
        /// differ, the triggers differ, or the provider produces a non-empty GRANT/REVOKE statement
        /// for the privilege lists. Any exception is logged and treated as a change (true), so a
        /// failure never hides an edit.
        /// </summary>
        public override bool IsDirty(Core orig)
        {
            try
            {
                if (base.IsDirty(orig))
                    return true;

                // A null original counts as clean only after the base comparison above has passed.
                if (orig == null)
                    return false;
                View origO = orig as View;

                // Compares bodies with the CREATE VIEW header, the view name and the check-option
                // clause removed, so renaming or changing only the check option does not count
                // twice here.
                if (Checkoption != origO.Checkoption || getSQLFromCreate(SQL).Trim() != getSQLFromCreate(origO.SQL).Trim())
                    return true;

                DataConn dataConn = (DataConn)Parent;

                if (AreTriggeresDirty(orig, dataConn) == true)
                    return true;

                //Code to determine if Grant statement needs to be displayed, if privileges have changed.
                if (dataConn == null || dataConn.VsConnInst == null)
                    return false;

                // A non-empty statement means the privilege lists differ; the statement itself is
                // thrown away.
                string strGrantRevoke = dataConn.VsConnInst.PrivilegeViewObjectProvider.GetGrantRevokeStatement(origO.ListOfPrivileges, ListOfPrivileges, origO);

                if (null !=strGrantRevoke && strGrantRevoke.Trim().Length !=0)
                    return true;

                return false;
            }

            catch (VSCreateDDLException exe) 
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceError, exe.StackTrace);
                VsaiDB2Trace.FncData(432, 1, exe.StackTrace);
                return true;
            }
            
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceError, "Error in isDirtyMethod:"+exc.Message);
                VsaiDB2Trace.FncData(432, 2, exc.StackTrace);
                return true;
            }
        }

        /// <summary>
        /// Same checks as IsDirty, but viewActivated[0] turns on the trigger comparison and
        /// viewActivated[1] the privilege comparison, so a caller can skip the costlier checks. The
        /// array must hold at least two elements.
        /// </summary>
        public bool IsDirty_perf(Core orig, bool[] viewActivated)
        {
            try
            {                
                if (base.IsDirty(orig) == true)
                    return true;

                if (orig == null)
                    return false;

                View origO = orig as View;

                if (Checkoption != origO.Checkoption || getSQLFromCreate(SQL).Trim() != getSQLFromCreate(origO.SQL).Trim())
                    return true;

                DataConn dataConn = (DataConn)Parent;

                if (viewActivated[0])
                {
                    if (AreTriggeresDirty(orig, dataConn) == true)
                        return true;
                }
                //Code to determine if Grant statement needs to be displayed, if privileges have changed.
                 if (dataConn == null || dataConn.VsConnInst == null)
                    return false;

                if (viewActivated[1])
                {
                    string strGrantRevoke = dataConn.VsConnInst.PrivilegeViewObjectProvider.GetGrantRevokeStatement(origO.ListOfPrivileges, ListOfPrivileges, origO);

                    if (null != strGrantRevoke && strGrantRevoke.Trim().Length != 0)
                        return true;
                }                
                return false;
            }
            catch (VSCreateDDLException exe)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceError, exe.StackTrace);
                VsaiDB2Trace.FncData(431, 1, exe.StackTrace);
                return true;
            }

            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceError, "Error in isDirtyMethod:"+exc.Message);
                VsaiDB2Trace.FncData(431, 2, exc.StackTrace);
                return true;
            }
        }
        
        /// <summary>
        /// An empty or whitespace string leaves every field at its default. In CLONE mode the
        /// loaded name is also renamed with the clone counter.
        /// </summary>
        public View(string xmlString, DesignerOpenMode mode)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceInfo);
			if(xmlString==null || xmlString.Trim().Length==0)
			{
				return;
			}						
			this.setXMLForObject(xmlString, mode);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceInfo);
		}

		public override void SetXML(string xml)
        {
			setXMLForObject(xml, DesignerOpenMode.NONE);
		}
		
		/// <summary>
		/// Removes the CREATE VIEW header from a statement so bodies can be compared. Null or blank
		/// input gives "", and text without "CREATE VIEW" is returned unchanged. For "CREATE VIEW
		/// S.V AS SELECT A FROM T", with the combined name found in the text, its first occurrence
		/// is removed. Every "create view" is then removed regardless of case, leaving " AS SELECT
		/// A FROM T" before the caller trims it.
		/// </summary>
		private string getSQLFromCreate(string sql)
		{
			string sqlText = "";
			if (sql != null && sql.Trim().Length > 0) 
			{
				sqlText = sql;
				if (sql.ToUpperInvariant().IndexOf("CREATE VIEW") == -1)
					return sqlText;

				// The combined name and this.Name are matched as literal text.
				string full = db2vcmui.nongui.utilities.Utilities.CombineTheNames(this.SchemaName,this.Name,null);

                if (Regex.Match(sqlText, Regex.Escape(full)).Length > 0)
                {
                    // The first test is case-sensitive but the replacement ignores case; when the
                    // qualified name is absent, the first occurrence of the bare name is removed.
                    sqlText = new Regex(Regex.Escape(full), RegexOptions.IgnoreCase).Replace(sqlText, "", 1);
                }
                else
                {
                    sqlText = new Regex(Regex.Escape(this.Name), RegexOptions.IgnoreCase).Replace(sqlText, "", 1);
                }
				// These patterns hold single spaces, so a header or clause written with other
				// whitespace stays in the text.
				sqlText = Regex.Replace(sqlText, "create view", "",RegexOptions.IgnoreCase);
				sqlText = Regex.Replace(sqlText, "WITH CASCADED CHECK OPTION", "", RegexOptions.IgnoreCase);
				sqlText = Regex.Replace(sqlText, "WITH LOCAL CHECK OPTION", "", RegexOptions.IgnoreCase);
				sqlText = Regex.Replace(sqlText, "WITH CHECK OPTION", "", RegexOptions.IgnoreCase);
			}
			return sqlText;
		}

        /// <summary>
        /// Each element name is tried in upper case and then, for TABNAME, TABSCHEMA, TEXT and
        /// REMARKS, in lower case. A malformed document throws from LoadXml to the caller. The
        /// remarks, triggers and privileges sections each have their own try, so a failure in one
        /// is logged and the others still load.
        /// </summary>
        public void setXMLForObject(string xml, DesignerOpenMode mode)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceInfo);
            if (xml == null || xml.Trim().Length == 0)
            {
                return;
            }
            DataConn d = (DataConn)Parent;
			if(d!=null && d.VsConnInst!=null)
			{
				// Must be set before SetPrivilegesSetXML runs below, which picks the privilege
				// format from this flag.
				informixSupported = d.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.INFORMIX_4_1_VIEW_SUPPORT);
			}
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string WellFormedXML = xml;
            doc.LoadXml(WellFormedXML);
            XmlNode node = doc.SelectSingleNode("VIEW" + "/" + "TABNAME");
            if (node == null)
                node = doc.SelectSingleNode("VIEW" + "/" + "tabname");

            if (node != null)
                Name = SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml);

            node = doc.SelectSingleNode("VIEW" + "/" + "TABSCHEMA");
            if (node == null)
                node = doc.SelectSingleNode("VIEW" + "/" + "tabschema");

            if (node != null)
                SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml);
            // Comment is cleared first, so a document without REMARKS does not keep an earlier
            // comment.
            Comment = "";
            node = doc.SelectSingleNode("VIEW" + "/" + "TEXT");

            if (node == null)
                node = doc.SelectSingleNode("VIEW" + "/" + "text");

            if (node != null)
                SQL = node.InnerXml;

            node = doc.SelectSingleNode("VIEW" + "/" + "VIEWCHECK");
            if (node != null)
            {

                string st = node.InnerXml;
                // N maps to None, C to Cascaded, and both L and Y map to Local.
                if (st.ToUpperInvariant() == "N")
                {
                    Checkoption = "None";
                }
                if (st.ToUpperInvariant() == "C")
                {
                    Checkoption = "Cascaded";
                }
                if (st.ToUpperInvariant() == "L")
                {
                    Checkoption = "Local";
                }
                if (st.ToUpperInvariant() == "Y")
                {
                    Checkoption = "Local";
                }

            }
            else
            {
                // A document with no VIEWCHECK element is read as a Local check option, not the
                // field's default "None".
                Checkoption = "Local";
            }

            // The rename comes before the trigger XML is loaded, and the same mode is passed on to
            // SetTriggersXML.
            if (mode == DesignerOpenMode.CLONE)
            {
                RenameObjectsForClone();
            }

            try
            {
                node = doc.SelectSingleNode("VIEW" + "/" + "REMARKS");
                if (node == null)
                    node = doc.SelectSingleNode("VIEW" + "/" + "remarks");

                if (node != null)
                    this.Comment = node.InnerXml;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceError, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(430, 1, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(430, 2, e.StackTrace);
            }

            try
            {
                XmlNode privilegesViewSetNode = doc.SelectSingleNode("VIEW" + "/" + "TRIGGERS");
                string privilegeViewsXml = "";
                if (privilegesViewSetNode != null)
                {
                    // OuterXml keeps the TRIGGERS wrapper element, which the triggers parser
                    // receives as its root.
                    privilegeViewsXml = privilegesViewSetNode.OuterXml;
                    d = (DataConn)Parent;
                    SetTriggersXML(privilegeViewsXml, d, mode);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceError, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(430, 3, e.StackTrace);
            }

            try
            {
                XmlNode privilegesViewSetNode = doc.SelectSingleNode("VIEW" + "/" + "PRIVILEGEVIEWS");
                string privilegeViewsXml = "";
                if (privilegesViewSetNode != null)
                {
                    // The PRIVILEGEVIEWS element is passed whole because SetPrivilegesSetXML
                    // selects PRIVILEGEVIEWS/PRIVILEGEVIEW from the root.
                    privilegeViewsXml = privilegesViewSetNode.OuterXml;
                    SetPrivilegesSetXML(privilegeViewsXml);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceError, "Error in setting xml for view:" + e.Message);
                VsaiDB2Trace.FncData(430, 4, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceInfo);
        }
		public void RenameObjectsForClone()
		{
			// Uses the static counter shared by all views and then increments it. With Name "V"
			// and m_CloneNum 1 the name becomes "V1" and the counter becomes 2.
			this.Name = Name + (m_CloneNum++).ToString(); 
		}
		
		public View (string xmlString)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceInfo);
			if(xmlString==null || xmlString.Trim().Length==0)
			{
				return;
			}						
			this.setXMLForObject(xmlString, DesignerOpenMode.NONE);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VIEW).TraceInfo);
		}

        /// <summary>
        /// Rebuilds ListOfPrivileges from a PRIVILEGEVIEWS fragment: the list is cleared, then one
        /// Privilege is built per PRIVILEGEVIEW with a SortedList mapping privilege names to
        /// display strings. Blank input returns early and keeps the current list. Exceptions are
        /// logged and not thrown, so entries added before a failure remain.
        /// </summary>
        public override void SetPrivilegesSetXML(string xml)
        {                                                      
            try
            {
                if(xml == null || xml.Trim().Length == 0)
                    return;

                if (this.ListOfPrivileges != null && this.ListOfPrivileges.Count != 0)
                    this.ListOfPrivileges.Clear();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);                

                // PRIVILEGEVIEW elements that are not direct children of the PRIVILEGEVIEWS root
                // are not matched.
                XmlNodeList privilgesViewSetNodes = doc.SelectNodes("PRIVILEGEVIEWS/PRIVILEGEVIEW");
                IEnumerator e = privilgesViewSetNodes.GetEnumerator();                

                while (e.MoveNext())
                {
                    XmlNode privilgesViewNode = e.Current as XmlNode;

                    if (privilgesViewNode != null)
                    {
                        Privilege privilegeObj = new Privilege();
                        SortedList sl = new SortedList();
                        string value = "";

						XmlNode node =  null;                        
						node=privilgesViewNode.SelectSingleNode("GRANTEE");
						if(node!=null)
						{
							string authName=node.InnerXml;
							// Only the exact text "PUBLIC" after trimming is kept unformatted; the
							// stored value keeps its original spacing, and every other grantee
							// goes through the identifier formatter.
							if(authName.Trim().Equals("PUBLIC"))
								privilegeObj.AuthName =authName;
							else
								privilegeObj.AuthName = SQLIdentifierFormatter.FormatModelIdentifier(authName);
						}
						node=null;
                        if (informixSupported == true)
                        {
                            // In this format a single SELECT element carries letters for all four
                            // privileges, decoded by translateToIDSPrivilegeValue. No Control
                            // entry is produced.
                            node = privilgesViewNode.SelectSingleNode("Select".ToUpperInvariant());
                            // A missing SELECT element gives no privilege values.
                            translateToIDSPrivilegeValue((node != null) ? node.InnerXml : null, ref sl);
                        }
                        else
                        {
                            //Get and translate each of the Select, Insert, Update, Delete and Control privilege values                        
                            node = privilgesViewNode.SelectSingleNode("Select".ToUpperInvariant());                        
                            if (node != null)
                            {
                                // A present but unrecognised value becomes the "no" string. An
                                // absent element leaves that key out of the list entirely.
                                sl.Add("Select", this.translateToPrivilegeValue(node.InnerXml));
                            }
                            node = null;
                            node = privilgesViewNode.SelectSingleNode("Insert".ToUpperInvariant());
                            if (node != null)
                            {
                                sl.Add("Insert", this.translateToPrivilegeValue(node.InnerXml));
                            }
                            node = null;
                            node = privilgesViewNode.SelectSingleNode("Update".ToUpperInvariant());
                            if (node != null)
                            {
                                sl.Add("Update", this.translateToPrivilegeValue(node.InnerXml));
                            }
                            node = null;
                            node = privilgesViewNode.SelectSingleNode("Delete".ToUpperInvariant());
                            if (node != null)
                            {
                                sl.Add("Delete", this.translateToPrivilegeValue(node.InnerXml));
                            }
                            node = null;
                            node = privilgesViewNode.SelectSingleNode("Control".ToUpperInvariant());
                            if (node != null)
                            {
                                sl.Add("Control", this.translateToPrivilegeValue(node.InnerXml));
                            }                        
                        }
                        privilegeObj.Privileges = sl;
						node=null;
						node=privilgesViewNode.SelectSingleNode("GRANTEETYPE");
						if(node!=null)
						{
							value = node.InnerXml.ToString();
						}

                        // A missing GRANTEETYPE element leaves value as "", which counts as a
                        // user, as does "U". Any other type is treated as not a user.
                        if(value.Trim().ToUpperInvariant().Equals("U") ||value.Trim().ToUpperInvariant().Equals(""))
                            privilegeObj.IsUser = true;
                        else
                            privilegeObj.IsUser = false;

                        privilegeObj.IsDeleted = false;
                        privilegeObj.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();

                        // A user grantee whose name equals the view's schema name is left out.
                        // Group or other grantees are always added.
                        if ((!privilegeObj.IsUser) || (!privilegeObj.AuthName.Equals(this.SchemaName)))
                            ListOfPrivileges.Add(privilegeObj);
                    }
                }                    
            }
            catch(Exception exc)
            {
                //Catch the Exception and do not throw from here.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW_PRIVILEGE).TraceError, "Error in setting xml for Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VIEW_PRIVILEGE).TraceError, exc.Message);
                VsaiDB2Trace.FncData(428, 1, exc.StackTrace);
            }
        
        }
                
        /// <summary>
        /// Y gives the "yes" string and G the "grant" string, ignoring case and surrounding spaces.
        /// Any other text, including empty text, gives "no", and null stays null.
        /// </summary>
        private string translateToPrivilegeValue(string value)
        {
            if (null == value)
                return null;
            else if(value.Trim().ToUpperInvariant().Equals("Y"))
                return CNLS.loadString("PRIVILEGE_YES");
            else if(value.Trim().ToUpperInvariant().Equals("G"))
                return CNLS.loadString("PRIVILEGE_GRANT");
            else
                return CNLS.loadString("PRIVILEGE_NO");
        }

        /// <summary>
        /// A lowercase letter means the privilege is held and an uppercase letter means it is held
        /// with grant option. The lowercase test runs first, so "sS" gives yes for Select. For
        /// example "sI" gives Select yes, Insert grant, and Update and Delete no.
        /// </summary>
        private void translateToIDSPrivilegeValue(string value,ref SortedList sl)
        {
            if (value == null)
                return;
            if (value.Contains("s")) sl.Add("Select", CNLS.loadString("PRIVILEGE_YES"));
            else if (value.Contains("S")) sl.Add("Select", CNLS.loadString("PRIVILEGE_GRANT"));
            else sl.Add("Select", CNLS.loadString("PRIVILEGE_NO"));

            if (value.Contains("i")) sl.Add("Insert", CNLS.loadString("PRIVILEGE_YES"));
            else if (value.Contains("I")) sl.Add("Insert", CNLS.loadString("PRIVILEGE_GRANT"));
            else sl.Add("Insert", CNLS.loadString("PRIVILEGE_NO"));

            if (value.Contains("u")) sl.Add("Update", CNLS.loadString("PRIVILEGE_YES"));
            else if (value.Contains("U")) sl.Add("Update", CNLS.loadString("PRIVILEGE_GRANT"));
            else sl.Add("Update", CNLS.loadString("PRIVILEGE_NO"));

            if (value.Contains("d")) sl.Add("Delete", CNLS.loadString("PRIVILEGE_YES"));
            else if (value.Contains("D")) sl.Add("Delete", CNLS.loadString("PRIVILEGE_GRANT"));
            else sl.Add("Delete", CNLS.loadString("PRIVILEGE_NO"));
        }

        /// <summary>
        /// Returns null when there is no parent connection, no connection instance or no feature
        /// list. Otherwise the provider supplies the privilege list.
        /// </summary>
        public override ArrayList GetPrivileges()
        {
            DataConn dataconn = (DataConn)Parent;
            if (dataconn != null && dataconn.VsConnInst != null && dataconn.VsConnInst.ListOfFeatures != null)                                                
                return dataconn.VsConnInst.PrivilegeViewObjectProvider.GetPrivileges();                
            else
                return null;
        }                        

        /// <summary>
        /// This and the delegating methods below require Parent to be a DataConn with a live
        /// VsConnInst, since they dereference it without checks.
        /// </summary>
        public override int ExecuteCreateObject(string sql) 
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.ViewsFolderProvider.ExecuteCreateObject(this, sql);
		}
		
		public override int ExecuteAlterObject(IServerCore newDbObject, string sql) 
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.ViewsFolderProvider.ExecuteAlterObject(this, (IView)newDbObject,sql);
		}
		
		public override int ExecuteDropObject(string sql) 
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.ViewsFolderProvider.ExecuteDropObject(this,sql);

		}
		public override UIPropertyClass GetUIColumnPropertyInst()
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;
		}
		public override UIPropertyClass GetUIPropertyInst()
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.ViewsFolderProvider.UIPropertiesInst;
		}
			
		/// <summary>
		/// The provider first creates its parameter property object, and then the new instance is
		/// read back from its UIParamPropertiesInst property.
		/// </summary>
		public virtual UIPropertyClass CreateUIParamPropertyInst()
		{
			DataConn d = (DataConn)Parent;
			d.VsConnInst.ViewsFolderProvider.CreateUIParamPropertyInst();
			return d.VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;
		}
		/// <summary>
		/// The provider fills its shared parameter property object from this view, and that object
		/// is what the method returns.
		/// </summary>
		public override UIPropertyClass InitializeUIParamPropertyInst()
		{
			DataConn d = (DataConn)Parent;
			d.VsConnInst.ViewsFolderProvider.InitializeUIParamPropertyInst(this);
			return d.VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;
		}

        /// <summary>
        /// The schema and unique name are passed as given; this view's own SchemaName and Name are
        /// not used.
        /// </summary>
        public System.Data.DataTable ExecuteView(string schemaName, string uniqueName)
		{
			DataConn d = (DataConn)Parent;
			return d.VsConnInst.ViewsFolderProvider.ExecuteView(schemaName,uniqueName);
		}

        public void UpdateView(string schemaName, string uniqueName, System.Data.DataSet dsToUpdate)
		{
			DataConn d = (DataConn)Parent;
			d.VsConnInst.ViewsFolderProvider.UpdateView(schemaName,uniqueName,dsToUpdate);
		}

        /// <summary>
        /// Shared by every View in the process, so clone suffixes keep increasing across all views
        /// and do not restart per view.
        /// </summary>
        public static int m_CloneNum = 1;

        /// <summary>
        /// Copies the scalar fields onto the base clone and gives the copy its own privilege list
        /// built from Privilege.Clone, so edits to the copy's grants do not reach the original.
        /// Each list entry must be a Privilege.
        /// </summary>
        public override Core Clone()
        {            
            View aView = base.Clone() as View;

            if (aView != null)
            {
                //Shallow copy of reference and value types
                try
                {
                    aView.Name = this.Name;
                    aView.SchemaName = this.SchemaName;
                    aView.Checkoption = this.Checkoption;
                    // The copy receives the already cleaned text, and the setter cleans it once
                    // more.
                    aView.SQL = this.SQL;
                    aView.Comment = this.Comment;                                        

                    //Deep copy of List of Privilege objects
                    aView.ListOfPrivileges = new List<IPrivilege>();
                    if (this.ListOfPrivileges != null)
                    {
                        for (int i = 0; i < this.ListOfPrivileges.Count; i++)
                        {
                            Privilege p = this.ListOfPrivileges[i] as Privilege;
                            Privilege copyPrivilege = (Privilege)p.Clone();
                            aView.ListOfPrivileges.Add(copyPrivilege);
                        }
                    }
                }

                catch (Exception e)
                {
                    // A failure is shown to the user and the partly filled copy is still returned.
                    System.Windows.Forms.MessageBox.Show("Error in Clone of View object " + e.Message);
                }
            }
            return aView;
        }
	}
}
