/*
 * Loads a schema object's name, owner schema, definition text and grantee privileges from catalog
 * XML. LoadDefinition parses the XmlSchema document and formats the identifiers, and in edit mode
 * it appends a process-wide sequence number to the name. It then passes any privileges fragment to
 * PrepareObject, which rebuilds the b() list with one Privilege per entry. Errors in the
 * privileges and remarks steps are traced and swallowed, while failures reading the name, schema
 * or text propagate. Create, Alter and Drop do nothing, and the UI and data calls go to the
 * ViewsFolderProvider of the parent DataConn.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml;
using IBM.Data.Tools.Core;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// Summary description for XMLSchemaSet.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("7AD9B9CF-8657-4c04-A7F4-4B6F3F748226")]
	public class DbView : TableObject, IXmlSchema
	{
		/// <summary>
		/// Backing field for IXmlSchema.XmlSource. UIUtilities.CleanupSpecialChars runs on it both
		/// on set and on get.
		/// </summary>
		String xmlSource;
		public DbView()
		{
		}
		/// <summary>
		/// Always returns true, whatever core is passed.
		/// </summary>
		public override bool IsDirty(Core core)	{return true;}
		
		/// <summary>
		/// Null or blank XML returns early with no definition loaded, so the object keeps its
		/// default state.
		/// </summary>
		public DbView(String xml, Core.DesignerOpenMode mode)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.P7OBJECTS).TraceInfo);
			if(xml==null)	return;
			if(xml.Trim().Length == 0)	return;
			this.LoadDefinition(xml,mode);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.P7CORE).TraceInfo);
		}
		public override void a(String xml)	{LoadDefinition(xml,0);}
		private void LoadDefinition(String xml, Core.DesignerOpenMode mode)
		{			
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.P7OBJECTS).TraceInfo);
			XmlDocument document =  new XmlDocument();
			// A null resolver stops LoadXml from fetching external DTDs or entities referenced by
			// the XML.
			document.XmlResolver = null;
			String definition = xml;
			document.LoadXml(definition);
			XmlNode root = document.SelectSingleNode("XmlSchema");
			// SelectSingleNode returns null when OBJNAME, OBJSCHEMA or TEXT is absent. These reads
			// sit outside any try block, so the resulting exception reaches the caller.
			this.Name = SQLIdentifierFormatter.FormatModelIdentifier(document.SelectSingleNode("XmlSchema/OBJNAME").InnerXml);
			this.ac(SQLIdentifierFormatter.FormatModelIdentifier(document.SelectSingleNode("XmlSchema/OBJSCHEMA").InnerXml));
			// Reset to empty so that a reload never keeps an earlier remark when the remarks step
			// sets nothing.
			this.Comment = "";
			this.b(document.SelectSingleNode("XmlSchema/TEXT").InnerXml);
			// In EDIT mode the name gets the next NameSequence value. For example, MYSCHEMA with
			// NameSequence 3 becomes MYSCHEMA3, and the counter moves to 4.
			if(mode == Core.DesignerOpenMode.EDIT)
			{
				AppendSequenceToName();
			}
			// Privileges are optional. A failure here is traced, and loading continues with the
			// remarks step.
			try
			{
				XmlNode privilegesNode = document.SelectSingleNode("XmlSchema/PRIVILEGEVIEWS");
				String privilegesXml = "";

				if( privilegesNode !=  null)
				{
					privilegesXml = privilegesNode.OuterXml;
					this.PrepareObject(privilegesXml);
				}
			}
			catch(Exception error)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.P7CORE).TraceError,
					"Error in setting xml for view:" + error.Message);
			}
			try
			{
                if (document.SelectSingleNode("XmlSchema/REMARKS") != null) this.Comment = document.SelectSingleNode("XmlSchema/REMARKS").InnerXml;
			}
			catch(Exception error)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.P7CORE).TraceError,
					"Error in setting xml for view:" + error.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.P7CORE).TraceInfo);
		}

		/// <summary>
		/// Static counter shared by all DbView instances. The post-increment uses the current value
		/// and then advances it.
		/// </summary>
		public static int NameSequence = 1;
		public void AppendSequenceToName()
		{
			this.Name = this.Name + NameSequence++;
		}

		public DbView(String xml)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.P7CORE).TraceInfo);
			if(xml==null)	return;
			if(xml.Trim().Length == 0)	return;
			this.LoadDefinition(xml, 0);
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.P7CORE).TraceInfo);
		}
		/// <summary>
		/// Rebuilds the privilege list from a PRIVILEGEVIEWS fragment. It clears the existing b()
		/// entries, then turns each PRIVILEGEVIEW into a Privilege holding the grantee name, an
		/// enabled flag and a SortedList of labels. Blank input leaves the current list untouched.
		/// An exception ends the loop, keeping the privileges added so far.
		/// </summary>
		public override void PrepareObject(String xml)
		{	
			try
			{
               if (xml == null ||  xml.Trim().Length == 0)	return;
               if (this.b() != null && this.b().Count != 0) this.b().Clear();
               XmlDocument document = new XmlDocument();document.XmlResolver = null;document.LoadXml(xml); XmlNodeList entries = document.SelectNodes("PRIVILEGEVIEWS/PRIVILEGEVIEW");		
               System.Collections.IEnumerator enumerator = entries.GetEnumerator();XmlNode child = null; XmlNode entry; Privilege privilege;SortedList values;
               while (enumerator.MoveNext())
               {
                   entry = enumerator.Current as XmlNode;
                   if (entry == null) continue;
                   privilege = new Privilege(); values = new SortedList(); String granteeType = ""; child = null;
                   child = entry.SelectSingleNode("GRANTEE");
                   if (child != null)
                   { privilege.AuthName = SQLIdentifierFormatter.FormatModelIdentifier(child.InnerXml); }
                   child = null; child = entry.SelectSingleNode("GRANTEETYPE");
                   if (child != null)
                   { granteeType = child.InnerXml.ToString(); }
                   // A grantee type of U, or an absent or blank type, enables the privilege; any
                   // other type disables it.
                   if (granteeType.Trim().ToUpper().Equals("U")) { privilege.IsEnabled = true; }
                   else if (granteeType.Trim().ToUpper().Equals(""))
                   { privilege.IsEnabled = true; }
                   else privilege.IsEnabled = false;
                   // Element names are upper-cased for the lookup, while the list keys keep mixed
                   // case. An absent element adds no key.
                   child = null; child = entry.SelectSingleNode("Control".ToUpper());
                   if (child != null) values.Add("Control", PrivilegeLabel(child.InnerXml));

                   child = null; child = entry.SelectSingleNode("Select".ToUpper());
                   if (child != null) values.Add("Select", PrivilegeLabel(child.InnerXml));

                   child = null; child = entry.SelectSingleNode("Insert".ToUpper());
                   if (child != null) values.Add("Insert", PrivilegeLabel(child.InnerXml));

                   child = null; child = entry.SelectSingleNode("Update".ToUpper());
                   if (child != null) values.Add("Update", PrivilegeLabel(child.InnerXml));

                   child = null; child = entry.SelectSingleNode("Delete".ToUpper());
                   if (child != null) values.Add("Delete", PrivilegeLabel(child.InnerXml));
                   // Each parsed privilege starts unlocked, and ab() is given the name of the NONE
                   // action flag.
                   privilege.Values = values; privilege.IsLocked = false; privilege.ab(IBM.Data.Tools.BravoZa.ServerObject.ACTION_FLAG.NONE.ToString());
                   this.b().Add(privilege);
               }
			}catch (Exception error) 
			{
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.P7IMODEL).TraceError,
					"Error in setting xml for Privileges");
				VSTrace.WriteLineIf( VSTrace.GetTraceSwitch(VSComponent.P7IMODEL).TraceError,
					error.Message );
			}				
		}


		/// <summary>
		/// Y, after trimming and in either case, gives the yes label and G gives the grant label.
		/// Any other text, blank included, gives the no label; only null returns null.
		/// </summary>
		private String PrivilegeLabel(String flag)
		{
			if(flag == null  )	return null;
			if(flag.Trim().ToUpper().Equals("Y"))	return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PRIVILEGE_YES");
			if(flag.Trim().ToUpper().Equals("G"))	return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PRIVILEGE_GRANT");
			return IBM.Data.Tools.Utilities.Common.ResourceStrings.loadString("PRIVILEGE_NO");
		}

		/// <summary>
		/// Returns null when there is no parent connection, no VsConnInst or no feature list.
		/// Otherwise it returns the privileges from PrivilegeViewObjectProvider.
		/// </summary>
		public override ArrayList GetDependencies ()
		{		    DataConn connection = (DataConn)Parent;		    if (connection == null) return null;
		    if (connection.VsConnInst == null) return null;
		    if (connection.VsConnInst.ListOfFeatures == null) return null;
		    return connection.VsConnInst.PrivilegeViewObjectProvider.GetPrivileges ();		}

		#region "IXMLSchema"
		/// <summary>
		/// Define the source property for XmlSchema
		/// </summary>
		string IXmlSchema.XmlSource
		{
			get
			{
				// Cleanup also runs on read, so a value put into xmlSource without going through
				// the setter is still cleaned before it is returned.
				UIUtilities.CleanupSpecialChars(ref xmlSource);
				return xmlSource;
			}
			set
			{
				this.xmlSource = value;
				UIUtilities.CleanupSpecialChars(ref xmlSource);
			}
		}


		#endregion

		/// <summary>
		/// Create, Alter and Drop run no statement and always return 0.
		/// </summary>
		public override int Create (String statement) {return 0;}
		public override int Alter (IServerCore server, String statement)	{return 0;}

		public override int Drop (String statement)	{return 0;}

		/// <summary>
		/// These accessors need Parent to be a DataConn with a non-null VsConnInst.
		/// </summary>
		public override UIPropertyClass ProcessTriggerActions()	{	return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;}
		public override UIPropertyClass d()	{		return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIPropertiesInst;	}
		public virtual UIPropertyClass CreateUIParamPropertyInst()			{	((DataConn)Parent).VsConnInst.ViewsFolderProvider.CreateUIParamPropertyInst();			  return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;}
		/// <summary>
		/// Initializes the parameter property object from this instance before returning it.
		/// CreateUIParamPropertyInst makes a new one instead.
		/// </summary>
		public override UIPropertyClass c(){((DataConn)Parent).VsConnInst.ViewsFolderProvider.InitializeUIParamPropertyInst(this);return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UIParamPropertiesInst;}
		public System.Data.DataTable ExecuteView (String schemaName, String viewName)						{	return ((DataConn)Parent).VsConnInst.ViewsFolderProvider.ExecuteView(schemaName, viewName);}
		public void UpdateView (String schemaName, String viewName, System.Data.DataSet data)				{ ((DataConn)Parent).VsConnInst.ViewsFolderProvider.UpdateView(schemaName, viewName, data); }		
	}
}
