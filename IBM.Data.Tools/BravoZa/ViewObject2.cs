/*
 * Loads a database view from an XML description, tracks whether an edited copy differs from the
 * original, and sends create, alter, drop, query and update requests to the view provider of the
 * parent connection. LoadDefinition reads the name, owner, text, check option and remarks in that
 * order, then hands the TRIGGERS section to the base class and the PRIVILEGEVIEWS section to
 * PrepareObject. IsDirty compares the header-stripped definition, the triggers and the
 * grant/revoke statement the provider generates. The updateable-view flag is read from the
 * connection before privileges are parsed, and it selects which privilege XML layout PrepareObject
 * expects. doClone copies the loaded state and deep-copies the privilege list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using System.Data;

using IBM.Data.Tools.Common;
using IBM.Data.Tools.Information.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using Microsoft.VisualStudio.Data;
using Microsoft.Win32;

using IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// The fixed Guid attribute gives this class a stable identity for COM interop, so it must not
	/// change while anything registered against it still exists.
	/// </summary>
	[Guid("5FCAAF4B-5D47-4c45-AE3B-A6ADA0312DD2")] 
	public class ViewObject2 : TableObject, IView
	{

		#region private data

		/// <summary>
		/// Set by LoadDefinition from the connection's feature list before PrepareObject runs; it
		/// decides whether privileges arrive as one letter-coded SELECT node or as separate Y/G
		/// nodes.
		/// </summary>
		private bool isUpdateable = false;
		private string sqlText;
		/// <summary>
		/// Stays "None" until LoadDefinition runs; a definition without a VIEWCHECK node sets it to
		/// "Local".
		/// </summary>
		private string checkOption = "None";
        /// <summary>
        /// Static, so every instance shares one counter; each copy-mode load appends its value and
        /// then increments it, e.g. "V" with counter 1 becomes "V1" and the next copied "V" becomes
        /// "V2".
        /// </summary>
        public static int NameCounter = 1;

		#endregion


		#region constructor

		public ViewObject2()
		{
		}

        /// <summary>
        /// The checks run from cheapest to most expensive, and the first difference found returns
        /// true: base state, view type, definition body, triggers, then privileges. A DDL
        /// generation failure, like any other exception, reports the view as changed.
        /// </summary>
        public override bool IsDirty(Core A_0)
        {
            try
            {
                if (base.IsDirty(A_0))
                    return true;
                if (A_0 == null)
                    return false;
                ViewObject2 D = A_0 as ViewObject2;
                if (getType() != D.getType())
                {
                    return true;
                }
                else
                {
                    // Both sides are stripped of the CREATE VIEW header and check-option clause
                    // first. For example, "CREATE VIEW S.V AS SELECT 1 WITH CHECK OPTION" and
                    // "create view S.V AS SELECT 1" both reduce to "AS SELECT 1", so they count as
                    // equal.
                    if (!RemoveSigFileLine(Definition).Trim().Equals(RemoveSigFileLine(((IView)A_0).Definition).Trim()))
                        return true;

                    DataConn D3 = (DataConn)Parent;
                    if (HasTriggerChanges(A_0, D3))
                    {
                        return true;
                    }

                    if (D3 != null)
                    {
                        if ((D3).VsConnInst != null)
                        {
                            // The provider builds the statement that would turn the other object's
                            // privileges into this one's, and any non-blank result means the
                            // grants differ.
                            String SQL = ((VSProviderObjectBase<IPrivilege>)D3.VsConnInst.PrivilegeViewObjectProvider).GetGrantRevokeStatement(D.Privileges, Privileges, (IServerCore)D);
                            if (SQL != null)
                            {
                                if (SQL.Trim().Length != 0)
                                {
                                    return true;
                                }
                            }
                            
                            // When a connection exists, the privilege comparison is the last
                            // check, so an empty statement means nothing changed.
                            return false;
                        }
                        else
                        {
                            return false;                           
                        }
                    }

                }
                return false;
            }
            catch (VSCreateDDLException ddlEx)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceError, (ddlEx.StackTrace));
                return true;
            }
            catch (Exception FQ)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceError, "Error in isDirtyMethod:"+FQ.Message);
                return true;
            }
        }


		/// <summary>
		/// A null or blank string skips loading entirely and leaves the field defaults in place.
		/// </summary>
		public ViewObject2 (string A_0, Core.DesignerOpenMode A_1) 
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceInfo);
				if (A_0 ==null)
					return;
				if (A_0.Trim().Length ==0)
					return;
				LoadDefinition(A_0,A_1);
				VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceInfo);
			}
		#endregion

		#region Public Members

		/// <summary>
		/// Always loads in Editor mode, so the name never gets the copy counter appended.
		/// </summary>
		public override void Load (string A_0) 
			{
				LoadDefinition(A_0, Core.DesignerOpenMode.Editor);			
			}

		/// <summary>
		/// Returns "" for null or blank input. Text without "CREATE VIEW" (compared
		/// case-insensitively) comes back unchanged. Otherwise the qualified name, or the bare name
		/// when no qualified form matches, is removed along with the keywords and any check-option
		/// clause, leaving only the body for IsDirty to compare.
		/// </summary>
		private string RemoveSigFileLine(string A_0)
			{
			string retString="";
			if(A_0!=null)
			{
				if(A_0.Trim().Length>0)
				{
					retString=A_0;

					if(A_0.ToUpper().IndexOf("CREATE VIEW") ==-1)
					{
						return retString;
					}

					// The pattern is built from the current owner and name, so those must already
					// be loaded for the header to be stripped.
					string pattern = SqlPatternBuilder.a(getOwner(),Name,null);
					if(Regex.Match(retString,pattern).Length>0)
					{
						retString=(Regex.Replace(retString, pattern, "", RegexOptions.IgnoreCase));
					}
					else
					{
						retString=(new Regex(Regex.Escape(Name), RegexOptions.IgnoreCase).Replace(retString, "", 1));
					}
					retString = (Regex.Replace(retString, "create view", "", RegexOptions.IgnoreCase));
					retString = (Regex.Replace(retString, "WITH CASCADED CHECK OPTION", "", RegexOptions.IgnoreCase));
					retString = (Regex.Replace(retString, "WITH LOCAL CHECK OPTION", "", RegexOptions.IgnoreCase));
					retString = (Regex.Replace(retString, "WITH CHECK OPTION", "", RegexOptions.IgnoreCase));
				}
			}

			return retString;
			}

		/// <summary>
		/// Must run after Parent is set, because the updateable flag is read from the connection.
		/// When there is no connection, the flag keeps its earlier value.
		/// </summary>
		public void LoadDefinition(string A_0, Core.DesignerOpenMode A_1)
			{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceInfo);
				if (A_0 ==null)
					return;
				if (A_0.Trim().Length ==0)
					return;

			DataConn conn= (DataConn)Parent;
			if(conn!=null)
			{
				if(conn.VsConnInst!=null)
				{			
					isUpdateable = conn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.VIEWS_UPDATEABLE_VIEW);
				}
			}

			XmlDocument Doc=new XmlDocument();
			// With no resolver, the parser does not fetch external resources that the XML refers
			// to.
			Doc.XmlResolver = null;
			String xml= A_0;
			Doc.LoadXml(xml);
			XmlNode nd =Doc.SelectSingleNode("VIEW");

			XmlNode n=null;
			// Each element is looked up in upper case first and then in lower case, so both
			// casings of the source XML are accepted.
			if(Doc.SelectSingleNode("VIEW/TABNAME")!=null)
			{
				n=Doc.SelectSingleNode("VIEW/TABNAME");
			}
			else
			{
				n=Doc.SelectSingleNode("VIEW/tabname");
			}
            
			Name = SQLIdentifierFormatter.FormatModelIdentifier(n.InnerXml);
			
			if(Doc.SelectSingleNode("VIEW/TABSCHEMA")!=null)
			{
				n=Doc.SelectSingleNode("VIEW/TABSCHEMA");
			}
			else
			{
				n=Doc.SelectSingleNode("VIEW/tabschema");
			}
			setOwner(SQLIdentifierFormatter.FormatModelIdentifier(n.InnerXml));
			// The comment is cleared before it is reloaded, so a definition without REMARKS does
			// not keep an earlier comment.
			Comment="";
			if(Doc.SelectSingleNode("VIEW/TEXT")!=null)
			{
				n=Doc.SelectSingleNode("VIEW/TEXT");
			}
			else
			{
				n=Doc.SelectSingleNode("VIEW/text");
			}

			Definition=n.InnerXml;
			// N maps to None, C to Cascaded, and both L and Y to Local. Any other value leaves the
			// current option unchanged, and a missing node sets Local.
			if(Doc.SelectSingleNode("VIEW/VIEWCHECK")!=null)
			{
				String CheckOptionString=Doc.SelectSingleNode("VIEW/VIEWCHECK").InnerXml;
				if(CheckOptionString.ToUpper()=="N")
				{
					((IView)this).Checkoption="None";
				}
				else if(CheckOptionString.ToUpper()=="C")
				{
					((IView)this).Checkoption="Cascaded";
				}
				else if(CheckOptionString.ToUpper()=="L")
				{
					((IView)this).Checkoption="Local";
				}
				else if(CheckOptionString.ToUpper()=="Y")
				{
					((IView)this).Checkoption="Local";
				}

				
			}
			else
			{			
				((IView)this).Checkoption="Local";
			}

			
			// The copy suffix is added after the name has been read and before triggers and
			// privileges are loaded.
			if (A_1 ==Core.DesignerOpenMode.Copy)
			{
				AppendNameCounter();
			}

			// Remarks, triggers and privileges each sit in their own try block, so a failure in
			// one section is only traced and the others still load.
			try
				{
					if (Doc.SelectSingleNode("VIEW/REMARKS") != null)
					{
						Comment = Doc.SelectSingleNode("VIEW/REMARKS").InnerXml;
					}
					// Read after the upper-case node, so when both are present the lower-case
					// remarks win.
					if (Doc.SelectSingleNode("VIEW/remarks") != null)
					{
						Comment = Doc.SelectSingleNode("VIEW/remarks").InnerXml;
					}
				}
			catch (Exception FQ)
				{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceError, "Error in setting xml for view:"+ FQ.Message);
				}
			try
				{
					XmlNode delPart=Doc.SelectSingleNode("VIEW/TRIGGERS");
					String StrDelPart="";
					if (delPart != null)
					{
						// OuterXml is passed so the TRIGGERS element itself is included in what
						// LoadTriggers receives.
						StrDelPart=delPart.OuterXml;
						conn=(DataConn)Parent;
						base.LoadTriggers(StrDelPart,conn,A_1);

					}
				}
			catch (Exception FQ)
				{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceError, "Error in setting xml for view:"+ FQ.Message);
				}
			try
			{
				XmlNode privlegeNode = Doc.SelectSingleNode("VIEW/PRIVILEGEVIEWS");
				String StrPrivPart="";
				if (privlegeNode != null)
				{
					StrPrivPart = privlegeNode.OuterXml;
					PrepareObject(StrPrivPart);
				}
			}
			catch (Exception FQ)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceError, "Error in setting xml for view:" + FQ.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceInfo);
			}

		public void AppendNameCounter()
			{
				
				Name=Name +NameCounter++;
				
			}

		public ViewObject2 (string A_0) 
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceInfo);
				if (A_0 ==null)
					return;
				if (A_0.Trim().Length ==0)
					return;
				LoadDefinition(A_0,Core.DesignerOpenMode.Editor);			
				VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBMOBJECT).TraceInfo);
			}
		

		/// <summary>
		/// Any existing privileges are cleared first, so a reload replaces the list instead of
		/// adding to it. Every PRIVILEGEVIEW element becomes one Privilege with a new SortedList of
		/// rights.
		/// </summary>
		public override void PrepareObject (string A_0) 
			{
			try
				{

					if(A_0==null)
						return;
					if(A_0.Trim().Length==0)
						return;

					if (Privileges!=null)
					{
						if (Privileges.Count!=0)
							Privileges.Clear();
					}

					XmlDocument Doc =  new XmlDocument();
					Doc.XmlResolver = null;
					Doc.LoadXml(A_0);
				
					XmlNodeList nd =Doc.SelectNodes("PRIVILEGEVIEWS/PRIVILEGEVIEW");
				
					IEnumerator enu =nd.GetEnumerator();
					XmlNode priv=null;
					while (enu.MoveNext())
					{	
					XmlNode pri=enu.Current as XmlNode;
					if (pri ==null)
						continue;
					
					Privilege view = new Privilege();
					SortedList sl = new SortedList();

					string sGranteeType="";
					priv=null;
					priv = pri.SelectSingleNode("GRANTEE");
					if (priv != null)
					{
						view.AuthName(IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.FormatModelIdentifier(priv.InnerXml));
					}

					priv =null;
					// On updateable connections one SELECT node carries letter codes for all four
					// rights. For example, "sIu" gives Select yes, Insert grant, Update yes and
					// Delete no, and Control is never set on this path.
					if (isUpdateable)
					{
						priv =pri.SelectSingleNode("Select".ToUpper());
						DecodePrivilege((priv != null) ? priv.InnerXml : null,ref sl);
					}
					else
					{
						priv = pri.SelectSingleNode("Select".ToUpper());
						if (!(priv == null))
						{
							sl.Add("Select", this.DecodePrivilegeString(priv.InnerXml));
						}
						priv=null;
						priv = pri.SelectSingleNode("Insert".ToUpper());
						if (!(priv == null))
						{
							sl.Add("Insert", this.DecodePrivilegeString(priv.InnerXml));
						}
						priv=null;
						priv = pri.SelectSingleNode("Update".ToUpper());
						if (!(priv == null))
						{
							sl.Add("Update", this.DecodePrivilegeString(priv.InnerXml));
						}
						priv=null;
						priv =pri.SelectSingleNode("Delete".ToUpper());
						if (!(priv == null))
						{
							sl.Add("Delete", this.DecodePrivilegeString(priv.InnerXml));
						}
						priv=null;
						priv =pri.SelectSingleNode("Control".ToUpper());
						if (!(priv == null))
						{
							sl.Add("Control", this.DecodePrivilegeString(priv.InnerXml));
						}
					}
					view.Values(sl);

					priv=null;
					priv=pri.SelectSingleNode("GRANTEETYPE");
					if (priv!=null)
					{	
						sGranteeType=priv.InnerXml.ToString() ;
					}

					// Only grantee type U, or a missing or blank type, gives an enabled entry;
					// every other type is shown disabled.
					if(sGranteeType.Trim().ToUpper().Equals("U") || sGranteeType.Trim().ToUpper().Equals(""))
					{
						view.IsEnabled(true);
					}
					else
					{
						view.IsEnabled(false);
					}
					view.IsLocked(false);
					view.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());

					// An enabled entry is skipped only when its GrantType equals the view owner;
					// every other entry is kept.
					if (!view.IsEnabled() || !view.GrantType.Equals(getOwner()))
						Privileges.Add(view);
					}

				}
			catch (Exception FQ)
				{
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE).TraceError, "Error in setting xml for Privileges");
					VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PRIVILEGE).TraceError, (FQ.Message));
				}
			}

		/// <summary>
		/// The code is compared after trimming and ignoring case: Y means yes, G means grant, and
		/// any other non-null value means no. Null input returns null.
		/// </summary>
		private string DecodePrivilegeString(string sPrivilege)
			{
				string sReturn = null;
				if(sPrivilege!=null)
				{
					if(sPrivilege.Trim().ToUpper().Equals("Y"))
					{
						sReturn = ResourceStrings.loadString("PRIVILEGE_YES");
					}
					else if(sPrivilege.Trim().ToUpper().Equals("G"))
					{
						sReturn = ResourceStrings.loadString("PRIVILEGE_GRANT");
					}
					else
						sReturn = ResourceStrings.loadString("PRIVILEGE_NO");
				}
				return sReturn;
			}

		/// <summary>
		/// Lower-case letters are tested before upper-case ones, so "sS" gives Select yes. All four
		/// keys are always added for non-null input, and because SortedList.Add throws on a
		/// duplicate key, the list passed in must not already hold them.
		/// </summary>
		private void DecodePrivilege (string A_0, ref SortedList A_1) 
			{
				if (A_0 !=null)
				{
					if (A_0.Contains("s"))
					{
						A_1.Add("Select", ResourceStrings.loadString("PRIVILEGE_YES"));
					}
					else if (A_0.Contains("S"))
					{
						A_1.Add("Select", ResourceStrings.loadString("PRIVILEGE_GRANT"));
					}
					else
					{
						A_1.Add("Select", ResourceStrings.loadString("PRIVILEGE_NO"));
					}
					if (A_0.Contains("i"))
					{
						A_1.Add("Insert", ResourceStrings.loadString("PRIVILEGE_YES"));
					}
					else if (A_0.Contains("I"))
					{
						A_1.Add("Insert", ResourceStrings.loadString("PRIVILEGE_GRANT"));
					}
					else
					{
						A_1.Add("Insert", ResourceStrings.loadString("PRIVILEGE_NO"));
					}

					if (A_0.Contains("u"))
					{
						A_1.Add("Update", ResourceStrings.loadString("PRIVILEGE_YES"));
					}
					else if (A_0.Contains("U"))
					{
						A_1.Add("Update", ResourceStrings.loadString("PRIVILEGE_GRANT"));
					}
					else
					{
						A_1.Add("Update", ResourceStrings.loadString("PRIVILEGE_NO"));
					}
					if (A_0.Contains("d"))
					{
						A_1.Add("Delete", ResourceStrings.loadString("PRIVILEGE_YES"));
					}
					else if (A_0.Contains("D"))
					{
						A_1.Add("Delete", ResourceStrings.loadString("PRIVILEGE_GRANT"));
					}
					else
					{
						A_1.Add("Delete", ResourceStrings.loadString("PRIVILEGE_NO"));
					}
				}
			}

		/// <summary>
		/// Returns null when there is no connection, connection instance or feature list; otherwise
		/// it returns the privilege-view provider's current list.
		/// </summary>
		public override ArrayList GetDependencies () 
			{
				DataConn conn = (DataConn)Parent;
				if (conn !=null && conn.VsConnInst!=null &&conn.VsConnInst.ListOfFeatures!=null)
				{
					return ((VSDbProviderObjectBase)conn.VsConnInst.PrivilegeViewObjectProvider).GetPrivileges();
				}
				else
					{
					return null;
					}
			}
		#endregion

        #region IView Members

        string IView.Checkoption
        {
            get
            {
                return checkOption;
            }
            set
            {
                checkOption = value;
            }
        }

        /// <summary>
        /// Special characters are cleaned both on set and on get, and the getter rewrites the
        /// stored field through the ref argument.
        /// </summary>
        string IView.SQL
		{
			get 
			{ 
				UIUtilities.CleanupSpecialChars(ref sqlText);
				return sqlText; 
			}
			set 
			{ 
				sqlText = value; 
				UIUtilities.CleanupSpecialChars(ref sqlText);
			}
		}

        #endregion

        #region overridden implementation

        /// <summary>
        /// Create, Alter and Drop all expect Parent to be a DataConn with a live connection
        /// instance, and they return the provider's integer result unchanged.
        /// </summary>
        public override int Create(string stmt)
        {
            return ((VSProviderObjectBase<IView>)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).ExecuteCreateObject(this, stmt);
        }

        public override int Alter(IServerCore csc, string stmt)
        {

            // The object passed in must implement IView, otherwise the cast throws before the
            // provider is called.
            return ((VSProviderObjectBase<IView>)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).ExecuteAlterObject(this, (IView)csc, stmt);
        }

        public override int Drop(string stmt)
        {

            return ((VSProviderObjectBase<IView>)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).ExecuteDropObject(this, stmt);
        }


        public override UIPropertyClass ProcessTriggerActions()
        {

            return ((VSDbProviderObjectBase)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).UIParamPropertiesInst;

        }
        public override UIPropertyClass GetUIProperties()
        {

            return ((VSDbProviderObjectBase)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).UIPropertiesInst;
        }

        /// <summary>
        /// The instance is created first, and the provider's property is read afterwards, so the
        /// caller gets the freshly created object.
        /// </summary>
        public virtual UIPropertyClass CreateUIParamPropertyInst()
        {

            ((VSDbProviderObjectBase)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).CreateUIParamPropertyInst();
            return ((VSDbProviderObjectBase)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).UIParamPropertiesInst;
        }

        /// <summary>
        /// The provider's parameter properties are filled from this view before they are returned.
        /// </summary>
        public override UIPropertyClass InitializeUIParams()
        {


            ((VSDbProviderObjectBase)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).InitializeUIParamPropertyInst(this);

            return ((VSDbProviderObjectBase)((DataConn)(Parent)).VsConnInst.ViewsFolderProvider).UIParamPropertiesInst;


        }


        #endregion
        #region Provider implementaion

        public DataTable QueryView(string owner, string viewName)
        {
            return ((DataConn)(Parent)).VsConnInst.ViewsFolderProvider.ExecuteView(owner, viewName);
        }

        public void SaveView(string owner, string name, DataSet dataSetToUpdate)
        {
            ((DataConn)(Parent)).VsConnInst.ViewsFolderProvider.UpdateView(owner, name, dataSetToUpdate);
        }


        #endregion


        #region Clone Methods

        /// <summary>
        /// The base clone is filled with this view's state. Privileges go into a new list of cloned
        /// entries, so editing the copy's grants leaves the original's list untouched. On any error
        /// a message box is shown and the partly filled copy is still returned.
        /// </summary>
        public override Core doClone()
        {
            ViewObject2 PI = base.doClone() as ViewObject2;

            if (PI == null) return null;
            try
            {
                PI.Name = Name;
                PI.setOwner(getOwner());
                // The entries come from the provider's current privilege list, which is null when
                // there is no connection.
                PI.SetEntries(GetDependencies());
                PI.Definition = (getDefinition());
                PI.Comment = Comment;
                PI.setPrivileges(new List<IPrivilege>());
                if (Privileges != null)
                {
                    for (int i = 0; i < Privileges.Count; i++)
                    {
                        Privilege obj = Privileges[i] as Privilege;
                        Privilege objpri = (Privilege)obj.Clone();
                        PI.Privileges.Add(objpri);
                    }
                }
            }
            catch (Exception fex)
            {
                MessageBox.Show("Error in Clone of View object " + fex.Message);
            }
				
            return PI;
        }

        #endregion



    }
}
