/*
 * Holds one web service for the explorer tree. SetXml parses a NewDataSet/WEB_SERVICE document
 * into the service id, name, namespace URI, a single deploy server under key 0 and a sorted list
 * of operation name and text pairs. ProcessTriggerActions writes these values back as a
 * NewDataSet/WS document, and ProvideWSOperations fills its OPERATIONS section. IsDirty compares
 * the GetXML strings of two instances, and CreateWebService passes the object to the connection's
 * web service folder provider. Serializing reads DeployServers and Operations, which start as
 * null, so they must be filled first or the build fails and an empty string is returned.
 */
using System;
using System.Collections;
using System.Xml;
using IBM.Data.Tools.Controls.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities;
using SysCom = System.Collections;

namespace IBM.Data.Tools.BravoZa
{
	using db2vcmui.nongui.utilities;

	/// <summary>
	/// WebService class to hold the Web Service in the Explorer
	/// </summary>
	public class WebServiceObject : TableObject, IWebSerivice
	{
		// instance counter, decremented on release
		static int _Counter = 0;

	//service fields
		private bool _hold = false;
		// the namespace URI from WEB_SERVICES.NAMESPACEURI
		private string _namespace_uri = "";
		// the id from WEB_SERVICES.ID
		private string _wsId = "";
		// SortedList of the servers the service is deployed to
		public SortedList DeployServers = null;
		// Sortedlist of operations
		public SortedList Operations = null;

		// implementation of extends for namespace_uri
		string IWebSerivice.namespaceURI
		{
			// The interface properties read and write the same backing fields that SetXml fills
			// and ProcessTriggerActions reads, so values set through IWebSerivice show up in the
			// generated XML.
			get 
			{
				return _namespace_uri;
			}
			set 
			{
				_namespace_uri = value;
			}
		}

		// implementation of extends for WS ID
		string IWebSerivice.Id
		{
			get 
			{
				return _wsId;
			}
			set 
			{
				_wsId = value;
			}
		}

		// implementation of extends for deploy servers
		SysCom.SortedList IWebSerivice.ListOfDeployServers
		{
			get
			{
				// The SortedList is shared by reference, so changes made through the interface
				// also change the public DeployServers field.
				return DeployServers;
			}
			set
			{ 
				DeployServers = value;
			}
		}

		// implementation of extends for list of operations
		SysCom.SortedList IWebSerivice.ListOfOperations
		{
			get
			{
				// The list is shared by reference in the same way as the deploy servers; each
				// value is a two-element string array holding the operation name and text.
				return Operations;
			}
			set
			{
				Operations = value;
			}
		}

		/// <summary>
		/// Blank out the contructor
		/// </summary>
		public WebServiceObject()
		{
		}

		/// <summary>
		/// New WebServiceObject with Parent provided
		/// </summary>
		/// <param name="Parent"></param>
		public WebServiceObject(Core Parent) : base(Parent)
		{
		}

		/// <summary>
		/// Set the XML for WebServiceObject
		/// </summary>
		/// <param name="documentElement"></param>
		public override void SetXml(string documentElement)
		{
			// defer to the open mode version with NONE
			SetXml(documentElement, Core.DesignerOpenMode.NONE_OPEN);
		}

		/// <summary>
		/// Populate a WebServiceObject from the XML of a Web Service.
		/// Used when creating objects from an XML object.
		/// </summary>
		/// <param name="documentElement">
		/// The XML of the object
		/// </param>
		/// <param name="e_OpenMode">
		/// The designer open mode (not used)
		/// </param>
		public void SetXml(string documentElement, Core.DesignerOpenMode e_OpenMode)
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch (VSComponent.APP).TraceInfo);

			// A null, empty or whitespace-only string returns at once and leaves every field
			// unchanged, including DeployServers.
			if(documentElement == null || documentElement.Trim().Length==0)  return;
			try
			{
				int j_index;
				// Replacing DeployServers after parsing drops any servers held before, so only the one
				// read below remains.
				SortedList sl_servers = new SortedList();
				SortedList sl_opers;
				// load up the document with the XML
				XmlDocument doc = new XmlDocument();
				// Clearing the resolver stops LoadXml from fetching external DTDs or entities.
				doc.XmlResolver = null;
				doc.LoadXml(documentElement);
				// pick up the "WEB_SERVICE" element
				XmlNode x_Element = doc.SelectSingleNode("NewDataSet/WEB_SERVICE");  			
				// grab the ID
				string s_id = SqlPatternBuilder.GetElementValue(x_Element, "ID");		
				string s_name = SqlPatternBuilder.GetElementValue(x_Element, "SVCNAME");
				string s_uri = SqlPatternBuilder.GetElementValue (x_Element, "NAMESPACEURI");
				// Only one deploy server is stored, always under key 0, which is the key
				// ProcessTriggerActions reads.
				sl_servers.Add(0, SqlPatternBuilder.GetElementValue(x_Element, "DEPLOYEDSRVR"));

				// Each OPERNAME element must be followed by a sibling element holding the
				// operation text; for example OPERNAME "add" followed by text "sum" gives entry 0
				// = {"add","sum"}.
				XmlNodeList x_nodeList = doc.SelectNodes("NewDataSet/WEB_SERVICE/OPERNAME") ;
				IEnumerator x_enum = x_nodeList.GetEnumerator() ;
				sl_opers = new SortedList();
				// Keys start at 0 because j_index starts at 1 and one is subtracted when adding,
				// so two operations get keys 0 and 1.
				j_index = 1;

				while(x_enum.MoveNext())
				{
					string[] op_specs = new string[2];

					XmlNode oper_node = x_enum.Current as XmlNode;
					if (oper_node != null)
					{
						// An OPERNAME element with no child text throws here, and the catch below
						// only traces it; the fields keep their previous values.
						op_specs [0] = oper_node.FirstChild.Value;
						op_specs [1] = oper_node.NextSibling.FirstChild.Value;
						sl_opers.Add (j_index - 1, op_specs);
					}
					j_index++;
				}
				// The collected pairs go to SetupOperList only after the whole list has been read,
				// so a parse failure skips this call.
				_wsId = s_id;
				this.Name = s_name;
				_namespace_uri = s_uri;
				DeployServers = sl_servers;
				SetupOperList (sl_opers);

			}
			catch (Exception e)
			{
				// Errors are only traced, and callers get no sign that parsing failed.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, "Error in SetXML for WS ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER).TraceError, e.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch (VSComponent.APP).TraceInfo);
		}

		/// <summary>
		/// Decrement the instance counter
		/// </summary>
		public virtual void Release()
		{
			_Counter --;
		}

		/// <summary>
		/// Create the WebService through the web service folder provider of the connection
		/// </summary>
		/// <param name="ddlString">
		/// DDL String to create the Web Service
		/// </param>
		/// <returns></returns>
		public override int CreateWebService(string ddlString)
		{
			// Parent must be a DataConn; any other parent makes the cast throw, and this method
			// does not catch it.
			return ((DataConn)Parent).VsConnInst.WebServiceFolderProvider.ExecuteCreateObject((IWebSerivice)this, ddlString);
		}

		/// <summary>
		/// Apply a Web Service to the server (does nothing)
		/// </summary>
		/// <param name="serverCore"></param>
		/// <param name="alterString"></param>
		/// <returns></returns>
		public override int ApplyToServer (IServerCore serverCore, string alterString)
		{
			return 0;
		}

		/// <summary>
		/// Always returns 0 for a Web Service
		/// </summary>
		/// <param name="dependentCore"></param>
		/// <returns></returns>
		public override int GetStatus (string dependentCore)
		{
			return 0;
		}

		/// <summary>
		/// Is the Web Service different from the provided Web Service?
		/// </summary>
		/// <param name="ns_obj">
		/// The Web Service from the namespace to compare
		/// </param>
		/// <returns></returns>
		public override bool IsDirty(Core ns_obj)
		{
			// A null comparison object counts as unchanged.
			if (ns_obj == null)  return false;
			try
			{
				// If ns_obj is not a WebServiceObject, ns_wsc is null, the next call throws, and
				// the general catch reports the object as unchanged.
				WebServiceObject ns_wsc = ns_obj as WebServiceObject;
				string nws_xml = ns_wsc.GetXML ();
				string ws_xml = GetXML ();
				// The two serialized forms are compared case-sensitively, so any difference in
				// name, namespace, server or operations marks the object dirty.
				if (String.Compare(nws_xml, ws_xml, false) == 0)  return false;
				return true;
			}
			catch(VSCreateDDLException e)
			{
				// A DDL exception during serializing counts as a change, while any other error
				// counts as unchanged.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceError, e.StackTrace);
				return true;
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceError, "Error in isDirtyMethod:" + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Build the XML of the Web Service
		/// </summary>
		/// <returns></returns>
		public override string ProcessTriggerActions()
		{
			// The result starts empty, so any failure below returns an empty string and not
			// partial XML.
			string s_return = "";
			XmlDocument dom  = new XmlDocument();

			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceInfo);
				// setup the document element
				XmlElement documentElement = dom.CreateElement("NewDataSet");
				dom.AppendChild(documentElement);
				
				// setup the main web service node WS
				XmlNode x_webSvcNode = null;
				x_webSvcNode = base.createAndAppendNode (dom, "WS", documentElement);
				// If no WS node is obtained, the empty string is returned before any child node is
				// built.
				if (x_webSvcNode == null)  return s_return;
				
				// sub-nodes of this one WS element

				// web service name tag
				XmlNode wsNameNode = null;
				// Output nests its children under WS and names the service WEBSVCENAME, a
				// different layout from the WEB_SERVICE input that SetXml reads.
				wsNameNode = base.createAndAppendNode (dom, "WEBSVCENAME", x_webSvcNode);
				if (wsNameNode != null)  wsNameNode.InnerText = this.Name;

				// web service nameaspace tag
				wsNameNode = null;
				wsNameNode = base.createAndAppendNode (dom, "NAMESPACEURI", x_webSvcNode);
				if (wsNameNode != null)  wsNameNode.InnerText = ((IWebSerivice)this).namespaceURI;

				// web service deployed by method
				wsNameNode = null;
				wsNameNode = base.createAndAppendNode (dom, "DEPLOYEDSRVR", x_webSvcNode);
				// Key 0 is read, the only server SetXml stores; a null list or a missing key
				// throws, and the method then returns an empty string.
				if (wsNameNode != null)  wsNameNode.InnerText = DeployServers [0].ToString();

				// web service number of operations
				wsNameNode = null;
				wsNameNode = base.createAndAppendNode (dom, "OPERCT", x_webSvcNode);
				// OPERCT matches the number of OPERATION elements only when ProvideWSOperations
				// writes every entry without error.
				if (wsNameNode != null)  wsNameNode.InnerText = Operations.Count.ToString ();

				// web service operations
				wsNameNode = null;
				ProvideWSOperations (dom, x_webSvcNode);
				s_return = dom.OuterXml;
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceError, "Error in GetXML for Table");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceError, e.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceInfo);		
			return s_return;
		}

		/// <summary>
		/// XML helper to populate Web Service Operations
		/// </summary>
		/// <param name="dom">
		/// The XML document holding the results
		/// </param>
		private void ProvideWSOperations(XmlDocument dom, XmlNode documentElement)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceInfo);
				// setup the enumerator of operations
				IEnumerator ie_opers = Operations.Keys.GetEnumerator ();
				XmlNode xml_top_node = null;
				XmlNode xml_child;

				// setup the main web service operations node
				xml_top_node = base.createAndAppendNode (dom, "OPERATIONS", documentElement);
				// Operations are written in ascending key order because SortedList keeps its keys
				// sorted, which keeps the string stable for the IsDirty comparison.
				if (xml_top_node != null)
				{
					// over all the operations
					while (ie_opers.MoveNext () == true)
					{
						xml_child = null;
						xml_child = base.createAndAppendNode (dom, "OPERATION", xml_top_node);
						// Each value must be a string array with at least two entries: index 0
						// becomes OPERNAME and index 1 becomes OPERTEXT.
						string[] oper_info = Operations[ie_opers.Current] as string[];

						// pickup operation name
						XmlNode xml_schmoe = null;
						xml_schmoe = base.createAndAppendNode (dom, "OPERNAME", xml_child);
						if (xml_schmoe != null)  xml_schmoe.InnerText = oper_info [0];
				
						// pickup operation text
						xml_schmoe = null;
						xml_schmoe = base.createAndAppendNode (dom, "OPERTEXT",xml_child);
						if (xml_schmoe != null)  xml_schmoe.InnerText = oper_info [1];
					}
				}
			}
			catch (Exception e)
			{
				// A failure stops at the operation being written but is swallowed here, so
				// ProcessTriggerActions still returns the document with the operations written so
				// far.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceError, "Error in GetXML for Web Service Operations");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceError, e.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.APP).TraceInfo);
		}

		/// <summary>
		/// Make a copy of this Web Service through the base class
		/// </summary>
		/// <returns>
		/// The copy of the Web Svc
		/// </returns>
		public override Core GetDependencies()
		{
			// make a call to the base class copy method
			WebServiceObject wsc = base.GetDependencies() as WebServiceObject;

			// The base copy is returned only when it is a WebServiceObject; otherwise callers get
			// null.
			if (wsc == null)
				return null;

			return wsc;
		}

	}  // end WebServiceObject

}
