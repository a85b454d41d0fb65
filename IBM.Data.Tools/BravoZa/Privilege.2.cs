/*
 * Holds one grant-permission entry (grantee name, enabled and locked flags, a sorted option list
 * and an item list) and gathers candidate grantees for it. The user and group lookups follow the
 * same path. Each casts Parent to DataConn and asks the connection's provider for an XML list,
 * then reads names from either of two root layouts. It then adds upper-cased names from the
 * locally stored USERSGROUPS setting, skipping any already present. Every connection-dependent
 * method catches and traces its exceptions and returns whatever it has built so far.
 * GetDependencies returns a copy that has its own value list.
 */
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.VSCache;
using System;
using System.Collections;
using System.Xml;

namespace IBM.Data.Tools.BravoZa
{
	public class Privilege : ServerObject, IPrivilege
	{
		#region public variables
		/// <summary>
		/// Option values are kept sorted by key. The Values property exposes this same instance,
		/// and GetDependencies copies only its non-null string values.
		/// </summary>
		public SortedList ValueList;
		#endregion

		#region private variables
		private string privilegeName = null;
		private string m_AuthName;
        private bool isEnabled = false;
		public ArrayList ItemList;
        private bool isLocked = false;
		#endregion

		#region public constructor
		/// <summary>
		/// Starts with empty option and item lists.
		/// </summary>
		public Privilege() : base()
		{
			this.ValueList = new SortedList();
			this.ItemList = new ArrayList();
		}
		#endregion

		#region constructors
		public Privilege(string name)
			: base()
		{
			this.privilegeName = name;
			this.ValueList = new SortedList();
			this.ItemList = new ArrayList();
		}
		#endregion

		#region properties
		#region AuthName
		public string AuthName
		{
			get
			{
				return this.m_AuthName;
			}
			set
			{
				this.m_AuthName = value;
			}
		}
		#endregion

		#region IsEnabled
		public bool IsEnabled
		{
			get
			{
				return this.isEnabled;
			}
			set
			{
				this.isEnabled = value;
			}
		}
		#endregion

		#region Values
		public SortedList Values
		{
			get
			{
				return this.ValueList;
			}
			set
			{
				this.ValueList = value;
			}
		}
		#endregion

		#region Items
		public ArrayList Items
		{
			get
			{
				return this.ItemList;
			}
			set
			{
				this.ItemList = value;
			}
		}
		#endregion

		#region IsLocked
		public bool IsLocked
		{
			get
			{
				return this.isLocked;
			}
			set
			{
				this.isLocked = value;
			}
		}
		#endregion
		#endregion

		#region bool CheckFeatureSupport()
		/// <summary>
		/// Reports whether the connection's feature list includes ProviderPluginRoleObject. A null
		/// Parent, connection instance or feature list gives false. A Parent that is not a DataConn
		/// throws inside the try, which is traced and also gives false.
		/// </summary>
		public bool CheckFeatureSupport()
		{
			bool ret = false;
			try
			{
				DataConn dataConn = (DataConn)this.Parent;
				if (dataConn != null && dataConn.VsConnInst != null)
				{
                    if (dataConn.VsConnInst.ListOfFeatures != null)
                    {
                        ret = dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ProviderPluginRoleObject);
                    }
				}
			}
			catch (Exception excp)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, excp.StackTrace);
			}
			return ret;
		}
		#endregion

		#region public ArrayList GetUserNames()
		/// <summary>
		/// Returns all the users of the privilege..
		/// </summary>
		/// <returns>all the users of the privilege.</returns>
		public ArrayList GetUserNames()
		{
			ArrayList retval = new ArrayList();

			string propValue = null;

			try
			{
				DataConn dataConn = (DataConn)this.Parent;
				if (dataConn != null)
				{
					if (dataConn.VsConnInst != null)
					{
						if (dataConn.VsConnInst.ListOfFeatures != null)
						{
							propValue = ((VSDbProviderObjectBase)dataConn.VsConnInst.PrivilegeUserObjectProvider).GetXmlDbObject();
						}
					}
				}
				// An absent or blank provider answer returns the empty list at once, so the
				// locally stored users below are not added either.
				if (propValue == null)
				{
					return retval;
				}
				if (propValue.Trim().Length == 0)
				{
					return retval;
				}

				XmlDocument xmldoc = new XmlDocument();
				// Loading without a resolver keeps XmlDocument from fetching any external DTD or
				// entity that the provider's text refers to.
				xmldoc.XmlResolver = null;
				xmldoc.LoadXml(propValue);

				// Provider XML may come as a serialized DataSet under a NewDataSet root or under a
				// PRIVILEGEUSERS root; the second path is tried only when the first finds no
				// nodes.
				XmlNodeList nodeList = xmldoc.SelectNodes("NewDataSet/PRIVILEGEUSER");
				if (nodeList == null || nodeList.Count == 0)
				{
					nodeList = xmldoc.SelectNodes("PRIVILEGEUSERS/PRIVILEGEUSER");
				}
				if (nodeList != null)
				{
					foreach (XmlNode node in nodeList)
					{
						XmlNode child = node.SelectSingleNode("USER");
						if (child != null)
						{
							// Server names keep their case and are added without any duplicate
							// check.
							retval.Add(SQLIdentifierFormatter.FormatModelIdentifier(child.InnerXml));
						}
					}
				}

				string aclXML = null;
				// Entries from the WINDOWSUSERSANDGROUPS/USERS/USER section of the USERSGROUPS
				// tools setting are merged in after the server names.
				Model.getToolsSetting("USERSGROUPS", out aclXML);
				if (aclXML != null)
				{
					if (aclXML.Length != 0)
					{
						XmlDocument groupsXmlDoc = new XmlDocument();
						groupsXmlDoc.XmlResolver = null;
						groupsXmlDoc.LoadXml(aclXML);
						XmlNodeList aclNodeList = groupsXmlDoc.SelectNodes("WINDOWSUSERSANDGROUPS/USERS/USER");
						if (aclNodeList != null)
						{
							foreach (XmlNode node in aclNodeList)
							{
								if (node != null)
								{
									// Local names are upper-cased before formatting and added only
									// when the formatted string is not already in the list.
									// ArrayList.Contains uses ordinary string equality, so the
									// match is case-sensitive.
									string temp = SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml.ToUpper());
									if (!retval.Contains(temp))
									{
										retval.Add(temp);
									}
								}
							}
						}

					}
				}
			}
			catch (Exception exp)
			{
				// Malformed XML or a failed cast ends the gathering here, and the caller still
				// receives the names collected before the failure.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, "Error getting users in Privilege class");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, exp.StackTrace);
			}
			return retval;
		}
		#endregion

		#region public ArrayList GetGroupNames()
		/// <summary>
		/// Returns all the Groups of the privilege..
		/// </summary>
		/// <returns>all the Groups of the privilege.</returns>
		public ArrayList GetGroupNames()
		{
			// Mirrors GetUserNames using PRIVILEGEGROUP/GROUP nodes from
			// PrivilegeGroupObjectProvider and the GROUPS section of the same USERSGROUPS setting.
			// It includes the early return that skips local groups when the provider returns
			// nothing.
			ArrayList retval = new ArrayList();

			string propValue = null;

			try
			{
				DataConn dataConn = (DataConn)this.Parent;
				if (dataConn != null)
				{
					if (dataConn.VsConnInst != null)
					{
						if (dataConn.VsConnInst.ListOfFeatures != null)
						{
							propValue = ((VSDbProviderObjectBase)dataConn.VsConnInst.PrivilegeGroupObjectProvider).GetXmlDbObject();
						}
					}
				}
				if (propValue == null)
				{
					return retval;
				}
				if (propValue.Trim().Length == 0)
				{
					return retval;
				}

				XmlDocument xmldoc = new XmlDocument();
				xmldoc.XmlResolver = null;
				xmldoc.LoadXml(propValue);

				XmlNodeList nodeList = xmldoc.SelectNodes("NewDataSet/PRIVILEGEGROUP");
				if (nodeList == null || nodeList.Count == 0)
				{
					nodeList = xmldoc.SelectNodes("PRIVILEGEGROUPS/PRIVILEGEGROUP");
				}
				if (nodeList != null)
				{
					foreach (XmlNode node in nodeList)
					{
						XmlNode child = node.SelectSingleNode("GROUP");
						if (child != null)
						{
							retval.Add(SQLIdentifierFormatter.FormatModelIdentifier(child.InnerXml));
						}
					}
				}

				string aclXML = null;
				Model.getToolsSetting("USERSGROUPS", out aclXML);
				if (aclXML != null)
				{
					if (aclXML.Length != 0)
					{
						XmlDocument groupsXmlDoc = new XmlDocument();
						groupsXmlDoc.XmlResolver = null;
						groupsXmlDoc.LoadXml(aclXML);
						XmlNodeList aclNodeList = groupsXmlDoc.SelectNodes("WINDOWSUSERSANDGROUPS/GROUPS/GROUP");
						if (aclNodeList != null)
						{
							foreach (XmlNode node in aclNodeList)
							{
								if (node != null)
								{
									string temp = SQLIdentifierFormatter.FormatModelIdentifier(node.InnerXml.ToUpper());
									if (!retval.Contains(temp))
									{
										retval.Add(temp);
									}
								}
							}
						}
					}
				}
			}
			catch (Exception exp)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, "Error getting users in Privilege class");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, exp.StackTrace);
			}
			return retval;
		}
		#endregion

		#region public override void ApplyName(string name)
		public override void ApplyName(string name)
		{
			// Naming is handed entirely to the base PrepareObject.
			base.PrepareObject(name);
		}
		#endregion

		#region GetDependencies()
		public override Core GetDependencies()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceInfo);
			// The clone's ValueList is replaced below, so the copy gets its own SortedList
			// instance instead of whatever the base clone carried.
			Privilege dbprivilege = base.Clone() as Privilege;

			try
			{
				dbprivilege.ValueList = new SortedList();
				IEnumerator ie = this.ValueList.Keys.GetEnumerator();
				while (ie.MoveNext())
				{
					// Entries with a null value are left out of the copy. The cast expects string
					// values: any other type throws, the exception is traced, and the copy is
					// returned holding only the entries added before it.
					string o = (string)this.ValueList[ie.Current];
					if (o != null)
					{
						dbprivilege.ValueList.Add(ie.Current, o);
					}
				}
			}
			catch (Exception exp)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, "Error in the clone in the privilege object class");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceError, exp.StackTrace);
			}

			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Privilege).TraceInfo);
			return dbprivilege;
		}
		#endregion
	}
}
