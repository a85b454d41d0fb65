using System ;
using System.Data.Common ;
using System.Reflection ;
using System.Collections ;
using System.Xml ;
using System.Xml.Serialization ;
using IBM.Data.Tools.VSCache ;
using IBM.Data.Tools.Utilities.Common ;
using IBM.Data.Tools.Provider.Common ;

namespace IBM.Data.Tools.BravoZa 
{
	/// <summary>
	/// Summary description for Privilege. 
	/// </summary>
	public class Privilege: ServerCore, IPrivilege
	{
		#region private members

		[Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=false)]
		private string		  m_AuthName			= null;
		private bool		m_Isuser				= false;
		private bool		m_IsDeleted				= false;
		#endregion private members
		#region public members
		public SortedList PrivilegesValues;
		public ArrayList	PrivilegeRoles;
		#endregion public members
		#region Class constructors
		private string dataConn ;
		public Privilege()
		{
			PrivilegesValues=new SortedList();
			PrivilegeRoles=new ArrayList();
		}
		/// <summary>
		/// This constructor also keeps the data connection string.
		/// </summary>
		public Privilege(string m_dataConn)
		{
			PrivilegesValues=new SortedList();
			PrivilegeRoles=new ArrayList();
			dataConn = m_dataConn;
		}	
		#endregion Class constructors
		#region properties
		public string AuthName
		{ 
			get{ return m_AuthName;}
			set{ m_AuthName=value;}
		}
		public bool IsUser
		{
			get{ return m_Isuser;}
			set{ m_Isuser=value;}
		}
        public SortedList Privileges
        {
            get { return PrivilegesValues; }
            set { PrivilegesValues = value; }
        }
        public ArrayList Roles
        {
            get { return PrivilegeRoles; }
            set { PrivilegeRoles = value; }
        }
		public bool IsDeleted
		{
			get{ return m_IsDeleted;}
			set{ m_IsDeleted=value;}
		}
		/// <summary>
		/// The privilege's state on the server as ACTION_FLAG text: CREATE when its grant already
		/// stands there (IsAlreadyBuilt), NONE when it was only added in the designer.
		/// </summary>
		public string StatusId
		{
			get{ return IsAlreadyBuilt() ? ACTION_FLAG.CREATE.ToString() : ACTION_FLAG.NONE.ToString();}
		}
		#endregion properties
		#region class functions

		/// <summary>
		/// True when the grant already stands on the server: the privilege was loaded from it or
		/// has been saved, so its action flag is no longer CREATE.
		/// </summary>
		public bool IsAlreadyBuilt()
		{
			return !ACTION_FLAG.CREATE.ToString().Equals(ActionFlag);
		}
		/// <summary>
		/// A grantee removed in the designer keeps only the privileges it had, to be revoked: each
		/// of them counts as not granted.
		/// </summary>
		public bool IsPrivilegesOnly()
		{
			return m_IsDeleted;
		}

		/// <summary>
		/// False whenever the parent connection or its feature list is missing; errors are traced
		/// and also give false.
		/// </summary>
		public bool IsGroupSupported()
		{
			bool isGroupsSupported = false ;
			try
			{
				DataConn dataConnObj = (DataConn)Parent ;
				if((dataConnObj != null) && (dataConnObj.VsConnInst != null)&&(dataConnObj.VsConnInst.ListOfFeatures != null))
				{
					isGroupsSupported = dataConnObj.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.PRIVILEGE_GROUP);
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceError,ex.StackTrace);
				VsaiDB2Trace.FncData(393, 1, ex.StackTrace);
			}
			return isGroupsSupported ;
		}
		/// <summary>
		/// Users come from the provider XML, then from the USERSGROUPS tool setting. Setting
		/// entries are upper-cased and added only if not already present; provider entries are not
		/// deduplicated.
		/// </summary>
		public ArrayList GetListOfusers()
		{
			ArrayList retVal = new ArrayList() ;
			string users = null;
			try
			{
				DataConn dataConnObj = (DataConn)Parent ;
				if((dataConnObj != null) && (dataConnObj.VsConnInst != null)&&(dataConnObj.VsConnInst.ListOfFeatures != null))
				{
					users = dataConnObj.VsConnInst.PrivilegeUserObjectProvider.GetXmlDbObject();
				}
				// Without provider users the method returns early, so users in the tool setting
				// are also left out.
				if((users == null)||(users.Trim().Length ==0))
				{
					return retVal ;
				}
				// retrieve the items from the XML result
				XmlDocument Doc = new XmlDocument() ;
				Doc.LoadXml(users);
				// Two result layouts are accepted; the second is tried only when the first matches
				// nothing.
				XmlNodeList nodeList = Doc.SelectNodes("NewDataSet/PRIVILEGEUSER");
				if(nodeList == null || nodeList.Count==0)
				{
					nodeList=Doc.SelectNodes("PRIVILEGEUSERS/PRIVILEGEUSER");
				}
				if(nodeList != null)
				{
					IEnumerator nodes=nodeList.GetEnumerator();
					XmlNode node=null ;
					while(nodes.MoveNext())
					{
						XmlNode tempNode=nodes.Current as XmlNode ;
						node = null ;
						node = tempNode.SelectSingleNode("USER");

						if (node != null)
						{
							retVal.Add(SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml)) ;
						}
					}
				}
				string userXml=null;
				VSCache.Model.getToolsSetting("USERSGROUPS", out userXml);
				if (userXml != null && userXml.Length != 0) // not empty
				{
					XmlDocument userDoc=new XmlDocument();
					userDoc.LoadXml(userXml);
					XmlNodeList childNodes=userDoc.SelectNodes("WINDOWSUSERSANDGROUPS/USERS/USER");
					if(childNodes != null)
					{
						IEnumerator nodes=childNodes.GetEnumerator();
						while(nodes.MoveNext())
						{
							XmlNode tempNode=nodes.Current as XmlNode ;
							String rNode= "" ;
							if (tempNode != null)
							{

                                // Upper-casing is done before formatting so that Contains matches
                                // provider names that are already upper-case.
                                rNode = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml.ToUpperInvariant());
								if (!retVal.Contains(rNode))
								{
									retVal.Add(rNode) ;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceError,"Error getting users in Privilege class");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceError,ex.StackTrace);
				VsaiDB2Trace.FncData(392, 1, ex.StackTrace);
			}			
			return retVal ;
		}
        /// <summary>
        /// Same order, dedup and early return as GetListOfusers, using the GROUP elements.
        /// </summary>
        public ArrayList GetListofGroups()
        {
            ArrayList retVal = new ArrayList();
            string groups = null;
            try
            {
                DataConn dataConnObj = (DataConn)Parent;
                if ((dataConnObj != null) && (dataConnObj.VsConnInst != null) && (dataConnObj.VsConnInst.ListOfFeatures != null))
                {
                    groups = dataConnObj.VsConnInst.PrivilegeGroupObjectProvider.GetXmlDbObject();
                }
                if ((groups == null) || (groups.Trim().Length == 0))
                {
                    return retVal;
                }
                // retrieve the items from the XML result
                XmlDocument Doc = new XmlDocument();
                Doc.LoadXml(groups);
                XmlNodeList nodeList = Doc.SelectNodes("NewDataSet/PRIVILEGEGROUP");
                if (nodeList == null || nodeList.Count == 0)
                {
                    nodeList = Doc.SelectNodes("PRIVILEGEGROUPS/PRIVILEGEGROUP");
                }
                if (nodeList != null)
                {
                    IEnumerator nodes = nodeList.GetEnumerator();
                    XmlNode node = null;
                    while (nodes.MoveNext())
                    {
                        XmlNode tempNode = nodes.Current as XmlNode;
                        node = null;
                        node = tempNode.SelectSingleNode("GROUP");

                        if (node != null)
                        {
                            retVal.Add(SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml));
                        }
                    }
                }

                string groupXml = null;
                Model.getToolsSetting("USERSGROUPS", out groupXml);
                if (groupXml != null && groupXml.Length != 0) // not empty
                {
                    XmlDocument userDoc = new XmlDocument();
                    userDoc.LoadXml(groupXml);
                    XmlNodeList childNodes = userDoc.SelectNodes("WINDOWSUSERSANDGROUPS/GROUPS/GROUP");
                    if (childNodes != null)
                    {
                        IEnumerator nodes = childNodes.GetEnumerator();
                        while (nodes.MoveNext())
                        {
                            XmlNode tempNode = nodes.Current as XmlNode;
                            String rNode = "";
                            if (tempNode != null)
                            {
                                rNode = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml.ToUpperInvariant());
                                if (!retVal.Contains(rNode))
                                {
                                    retVal.Add(rNode);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceError, "Error getting users in Privilege class");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(391, 1, "Error getting users in Privilege class");
                VsaiDB2Trace.FncData(391, 2, ex.StackTrace);
            }
            return retVal;
        }
		#endregion Class functions
		public override void SetXML(string xml)
		{
			SetPrivilegesSetXML(xml);
		}
		public override Core Clone()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceInfo);
			VsaiDB2Trace.FncEntry(390);
			Privilege newCore = base.Clone() as Privilege;			
			try
			{
				// A new list, so edits to the clone's privileges do not change the original.
				// Entries with null values are dropped, and Roles is not copied here.
				newCore.PrivilegesValues = new SortedList();				
				IEnumerator en1 = this.PrivilegesValues.Keys.GetEnumerator();
				while(en1.MoveNext())
				{
					string priv=(string)this.PrivilegesValues[en1.Current] ;
					if (priv != null)
					{
						newCore.PrivilegesValues.Add(en1.Current,priv) ;
					}
				}
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceError,"Error in the clone in the privilege object class");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceError,ex.StackTrace);
				VsaiDB2Trace.FncData(390, 1, ex.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.BL).TraceInfo);			
			return newCore ;
		}
	}
}
