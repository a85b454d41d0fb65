namespace IBM.Data.Tools.BravoZa
{
	using System;
	using System.Xml;
	using System.Data;
	using System.Collections;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using System.Runtime.InteropServices;

	using IBM.Data.Tools;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.Base;
	using IBM.Data.Tools.Property;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Provider.DB2;
	using IBM.Data.Tools.BravoZa;
	using Microsoft.VisualStudio.Shell.Interop; 
	using IBM.Data.Tools.db2vcmui.nongui;
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
#if (!STANDALONE)
	using IBM.Data.DB2;
#endif

	/// <summary>
	/// Wraps access to View objects.
	/// </summary>
	[Guid( "5FCAAF4B-5D47-4c45-AE3B-A6ADA0312DD2" )]
	public class DatabaseView : TableObject, IXmlSchemaComponent
	{
		private string _xmlSchema;
		private string viewCheckXml = "None";

		public DatabaseView()
		{
		}

        public override bool IsDirty (Core source)
        {
            return true;
        }

		/// <summary>
		/// Constructor with the view's XML and open mode.
		/// </summary>
		/// <param name="tableName">The view's schema in XML format.</param>
		/// <param name="openMode">The open mode of the object.</param>
		public DatabaseView ( string tableName, Core.DesignerOpenMode openMode ) 
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch( VSComponent.IBMCONNECTION ).TraceInfo );

			if ( tableName == null ) 
				return;
			if ( tableName.Trim().Length == 0 ) 
				return;

			Init( tableName, openMode );

          	VSTrace.ExitIf( VSTrace.GetTraceSwitch( VSComponent.IBMCONNECTION ).TraceInfo );
		}//end constructor

		/// <summary>
		/// Initializes this instance from XML as a new object.
		/// </summary>
		public override void CopyObject ( string xml )
		{
			Init(xml, Core.DesignerOpenMode.OPENNEW);
		}

		/// <summary>
		/// Gets the body of the view's create DDL.
		/// </summary>
		private string GetCreateView( string strTableStmt )
		{
			string strTmp = "";
			if ( strTableStmt != null )
			{
				if ( strTableStmt.Trim().Length <= 0 )
					return strTmp;

				strTmp = strTableStmt;
				if ( strTableStmt.ToUpper().IndexOf( "CREATE VIEW" ) == -1 )
					return strTmp;

				string strPattern = SqlPatternBuilder.BuildNamePattern( GetSchema(), Name, null );
				if ( System.Text.RegularExpressions.Regex.Match( strTmp, strPattern ).Length <= 0 )
				{
					strTmp = new System.Text.RegularExpressions.Regex( System.Text.RegularExpressions.Regex.Escape( Name ), System.Text.RegularExpressions.RegexOptions.IgnoreCase ).Replace( strTmp, "", 1 );
				}
				else
				{
					strTmp = System.Text.RegularExpressions.Regex.Replace( strTmp, strPattern, "", System.Text.RegularExpressions.RegexOptions.IgnoreCase );
				}

				strTmp = System.Text.RegularExpressions.Regex.Replace(strTmp, "create view", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				strTmp = System.Text.RegularExpressions.Regex.Replace(strTmp, "WITH CASCADED CHECK OPTION", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				strTmp = System.Text.RegularExpressions.Regex.Replace(strTmp, "WITH LOCAL CHECK OPTION", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				strTmp = System.Text.RegularExpressions.Regex.Replace(strTmp, "WITH CHECK OPTION", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			}
			return strTmp;
		}

		/// <summary>
		/// Initializes the prototype view instance with the model's XML.
		/// </summary>
		/// <param name="xml">The model's schema in XML format.</param>
		/// <param name="openMode">The open mode of the object.</param>
		private void Init ( string xml, Core.DesignerOpenMode openMode )
		{
			VSTrace.EnterIf( VSTrace.GetTraceSwitch( VSComponent.IBMCONNECTION ).TraceInfo );
			
			XmlDocument viewSchemaDoc = new XmlDocument ();
			string viewSchemaXml = xml;
			viewSchemaDoc.LoadXml ( viewSchemaXml );

			XmlNode tableNodes = viewSchemaDoc.SelectSingleNode ( "VIEW" ); // alas, fully DB2 knowledge

			Name = SQLIdentifierFormatter.FormatModelIdentifier (viewSchemaDoc.SelectSingleNode ( "VIEW/TABNAME" ).InnerXml);
      		SetSchema (SQLIdentifierFormatter.FormatModelIdentifier (viewSchemaDoc.SelectSingleNode ( "VIEW/TABSCHEMA" ).InnerXml));	
         			this.Comment = "";					
			
			SetCreateView(viewSchemaDoc.SelectSingleNode ( "VIEW/TEXT" ).InnerXml);

			String strViewCheck = viewSchemaDoc.SelectSingleNode ( "VIEW/VIEWCHECK" ).InnerXml;

			if ( strViewCheck.ToUpper() == "N" ) 
			{
				this.ViewCheck = "None";
			}
			else if ( strViewCheck.ToUpper() == "C" )
			{
				this.ViewCheck = "Cascaded";
			}
			else if ( strViewCheck.ToUpper() == "L" )
			{
				this.ViewCheck = "Local";
			}
			else if ( strViewCheck.ToUpper() == "Y" )
			{
				this.ViewCheck = "Local";
			}

			if(openMode == Core.DesignerOpenMode.OPEN)
				RenameWithCounter();
	
			try
			{
				if (viewSchemaDoc.SelectSingleNode ( "VIEW/REMARKS" ) != null)
					this.Comment = viewSchemaDoc.SelectSingleNode ( "VIEW/REMARKS" ).InnerXml;
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf ( VSTrace.GetTraceSwitch( VSComponent.IBMCONNECTION ).TraceError, "Error in setting xml for view:" + e.Message );
			}

			
			try
			{
				XmlNode xmlListOfPrivileges;  //PRIVILEGEVIEWS Node
				string listOfPrivileges = "";	
				//Access Privileges
                				xmlListOfPrivileges = viewSchemaDoc.SelectSingleNode ( "VIEW/PRIVILEGEVIEWS" );		
				if(xmlListOfPrivileges != null)
				{
					listOfPrivileges = xmlListOfPrivileges.OuterXml;
					PrepareObject(listOfPrivileges);
				}
                				
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf ( VSTrace.GetTraceSwitch( VSComponent.IBMCONNECTION ).TraceError, "Error in setting xml for view:" + e.Message );
			}
			
			//this will add triggers
			try
			{
				XmlNode triggerNode = viewSchemaDoc.SelectSingleNode("VIEW/TRIGGERS");
				string triggerXml = "";
				if (triggerNode != null)
				{
					triggerXml = triggerNode.OuterXml;					
					DataConn connIBM = (DataConn) base.Parent;
					base.LoadTriggers (triggerXml, connIBM, openMode );
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf ( VSTrace.GetTraceSwitch( VSComponent.IBMCONNECTION ).TraceError, "Error in setting xml for view:" + e.Message );
			}
   			
			VSTrace.ExitIf( VSTrace.GetTraceSwitch( VSComponent.IBMCONNECTION ).TraceInfo );
		}//end Init
 
		public void RenameWithCounter()
		{
			Name = Name + NameCounter++;
		}
	
		public override void PrepareObject(string values)
		{
			try
			{
				if(values != null)
				{
					if(values.Trim().Length > 0)
					{
						if(this.Privileges != null && this.Privileges.Count != 0)
						{
							this.Privileges.Clear();
						}

						XmlDocument doc = new XmlDocument();
						doc.LoadXml (values);

						XmlNodeList privilegeNodes = doc.SelectNodes ( "PRIVILEGEVIEWS/PRIVILEGEVIEW" );
						foreach ( XmlNode privileges in privilegeNodes ) 
						{
							Privilege privObj = new Privilege();
							System.Collections.SortedList tblStPrivilegeList = new System.Collections.SortedList();
							string strF = "";
							XmlNode nd = null;
							nd = privileges.SelectSingleNode("GRANTEE");
							if (nd != null)
							{
								privObj.AuthName(SQLIdentifierFormatter.FormatModelIdentifier (nd.InnerXml));
							}
							nd = null;
							nd = privileges.SelectSingleNode("GRANTEETYPE");
							if (nd != null)
							{
								strF = nd.InnerXml.ToString();
							}
							if(strF.Trim().ToUpper().Equals("U") || strF.Trim().ToUpper().Equals(""))
							{
								privObj.IsEnabled(true);
							}
							else
							{
								privObj.IsEnabled(false);
							}
							nd = null;
							nd = privileges.SelectSingleNode ( "Control".ToUpper());
							if (nd != null)
							{
								tblStPrivilegeList.Add ( "Control", GetValueOfAuthlevel(nd.InnerXml) );
							}
							nd = null;
							nd = privileges.SelectSingleNode ( "Update".ToUpper());
							if (nd != null)
								tblStPrivilegeList.Add ( "Update", GetValueOfAuthlevel(nd.InnerXml) );

							nd = null;
							nd = privileges.SelectSingleNode ( "Insert".ToUpper());
							if (nd != null)
								tblStPrivilegeList.Add ( "Insert", GetValueOfAuthlevel(nd.InnerXml) );

							nd = null;
							nd = privileges.SelectSingleNode ( "Select".ToUpper());
							if (nd != null)
								tblStPrivilegeList.Add ( "Select", GetValueOfAuthlevel(nd.InnerXml) );

							nd = null;
							nd = privileges.SelectSingleNode ( "Delete".ToUpper());
							if (nd != null)
								tblStPrivilegeList.Add ( "Delete", GetValueOfAuthlevel(nd.InnerXml) );
							
							privObj.Values(tblStPrivilegeList);
							privObj.IsLocked(false);
					        privObj.Action_Flag = ServerObject.ACTION_FLAG.NONE.ToString();
							this.Privileges.Add(privObj);
						}
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf ( VSTrace.GetTraceSwitch( VSComponent.WORKSET ).TraceError, "Error in setting xml for Privileges");
				VSTrace.WriteLineIf ( VSTrace.GetTraceSwitch( VSComponent.WORKSET ).TraceError, e.Message);
			}
		}

		private string GetValueOfAuthlevel(string data)
		{
			string res;
			if(data != null)
			{
				if(data.Trim().ToUpper().Equals("Y"))
				{
					res = ResourceStrings.loadString("PRIVILEGE_YES");
				}
				else if(data.Trim().ToUpper().Equals("G"))
				{
					res = ResourceStrings.loadString("PRIVILEGE_GRANT");
				}
				else
				{
					res = ResourceStrings.loadString("PRIVILEGE_NO");
				}
			}
			else
			{
				return null;
			}
			return res;
		}



		public override ArrayList GetDependencies()
		{
			DataConn conn = (DataConn) base.Parent;
			if(conn != null)
			{
				if(conn.VsConnInst != null)
				{
					if(conn.VsConnInst.ListOfFeatures != null)
					{
						return conn.VsConnInst.PrivilegeViewObjectProvider.GetPrivileges();
					}
				}
			}
			return null;
		}

        public string ViewCheck
        {
            get { return viewCheckXml; }
            set { viewCheckXml = value; }
        }
	 
		#region IXmlSchemaComponent Members

		string IXmlSchemaComponent.XmlSource
		{
			get
			{
                UIUtilities.CleanupSpecialChars(ref _xmlSchema);
				return _xmlSchema;
			}
			set
			{
				_xmlSchema = value;
                UIUtilities.CleanupSpecialChars(ref _xmlSchema);
			}
		}

		#endregion

        public override int GetSortOrder(string newName)
        {
            return 0;
        }

        public override int CompareWith(IServerCore original, string cloned)
        {
            return 0;
        }

        public override int GetPriority(string runType)
        {
            return 0;
        }


        public override UIPropertyClass ProcessTriggerActions()
        {
            return ((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIParamPropertiesInst;
        }

        public override UIPropertyClass GetProperties()
        {
            return (((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIPropertiesInst);
        }

        public virtual UIPropertyClass CreateUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.ViewsFolderProvider.CreateUIParamPropertyInst();
            return (((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIParamPropertiesInst);
        }

        public override UIPropertyClass InitParamProperties()
        {
            ((DataConn)Parent).VsConnInst.ViewsFolderProvider.InitializeUIParamPropertyInst(this);
            return (((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UIParamPropertiesInst);
        }

        public DataTable QueryView(string sqlString, string command)
        {
            return ((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.ExecuteView(sqlString, command);
        }

        public void SaveView(string sqlString, string command, DataSet objectTypeDataSet)
        {
            ((DataConn)Parent).VsConnInst.XmlSchemaFolderProvider.UpdateView(sqlString, command, objectTypeDataSet);
        }


        public static int NameCounter = 1;

	}//end class		
}//end namespace
