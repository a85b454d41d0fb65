namespace IBM.Data.Tools.BravoZa
{
	using System;
	using System.Xml; 
	using System.Xml.Serialization;
	using System.Collections;
	using System.ComponentModel;
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	using IBM.Data.Tools.db2vcmui.nongui;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Utilities.Common;

	/// <summary>
	/// Web Service class 
	/// </summary>
	public class WebService : ColumnsCore, IWebSerivice
	{
		/// <summary>
		/// name number -- screen designation 
		/// </summary>
		private static int m_webSvcNum;

		/// <summary>
		/// name space URI 
		/// </summary>
		private string m_namespaceURI;

		/// <summary>
		/// service id
		/// </summary>
		private string m_Id;

		/// <summary>
		/// deployed server list
		/// </summary>
		public SortedList m_deployServerList;
		
		/// <summary>
		/// list of operations
		/// </summary>
		public SortedList m_listOfOperations;

		/// <summary>
		/// namespace uri property
		/// </summary>		
		[XmlIgnore]
		public string namespaceURI
		{
			get { return m_namespaceURI; }
			set { m_namespaceURI = value; }
		}

		/// <summary>
		/// web service id
		/// </summary>
		[XmlIgnore]
		public string Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}

		public SortedList ListOfDeployServers
		{
			set { m_deployServerList = value; }
			get { return m_deployServerList; }
		}

		public SortedList ListOfOperations
		{
			set { m_listOfOperations = value; }
			get { return m_listOfOperations; }
		}
		
		/// <summary>
		/// default constructor
		/// </summary>
		public WebService() : base()
		{ }

		/// <summary>
		///  constructor : pass in the parent 
		/// </summary>
		public WebService(Core parent) : base(parent)
		{}

		/// <summary>
		/// covered below....
		/// </summary>
		/// <param name="xml"></param>
		public override void SetXML(string xml)
		{
			// Loading through the base entry point always treats the object as already persisted.
			SetWebServiceXML(xml, Core.DesignerOpenMode.OBJECT_PERSISTED);
		}
		/// <summary>
		/// set web service xml
		/// </summary>
		/// <param name="xml"></param>
		public void SetWebServiceXML(string xml, Core.DesignerOpenMode mode)
		{
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceInfo);
                VsaiDB2Trace.FncEntry(436);

                //Return if xml is null. Most likely conn is null.
                if (xml == null || xml.Trim().Length == 0)
                {
                    return;
                }
                // The deploy list is replaced on every load and holds exactly one entry, at key 0,
                // which GetXML reads back by index.
                System.Collections.SortedList deployServerList = new System.Collections.SortedList();
                //import the XML into an xmldocument
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xml);
                // SelectSingleNode returns null when WEB_SERVICE is missing, so every read below
                // depends on that element existing. Any exception is caught and only traced, and
                // the object keeps what it held before.
                System.Xml.XmlNode WSNode = doc.SelectSingleNode("NewDataSet/WEB_SERVICE");
                string id = Utilities.GetChildNodeToString(WSNode, "ID");
                string name = Utilities.GetChildNodeToString(WSNode, "SVCNAME");
                string namespaceURI = Utilities.GetChildNodeToString(WSNode, "NAMESPACEURI");
                deployServerList.Add(0, Utilities.GetChildNodeToString(WSNode, "DEPLOYEDSRVR"));

                // OPErATIONS
                XmlNodeList listOfNodes = doc.SelectNodes("NewDataSet/WEB_SERVICE/OPERNAME");
                IEnumerator nodeEnumerator = listOfNodes.GetEnumerator();

                SortedList operList = new SortedList();
                int counter = 1;
                while (nodeEnumerator.MoveNext())
                {

                    string[] opText = new string[2];
                    XmlNode node = nodeEnumerator.Current as XmlNode;
                    if (node != null)
                    {
                        // Each OPERNAME element is paired with its next sibling, taken as the
                        // operation text. A missing sibling or an empty element throws and ends
                        // the load with nothing taken from the XML.
                        opText[0] = node.FirstChild.Value;
                        opText[1] = node.NextSibling.FirstChild.Value;
                        // The keys are zero-based and follow document order, so the third OPERNAME
                        // lands at key 2.
                        operList.Add(counter - 1, opText);
                    }
                    // The counter also advances for nodes that fail the XmlNode cast, so keys can
                    // have gaps.
                    counter = counter + 1;
                }
                m_Id = id;
                Name = name;
                m_namespaceURI = namespaceURI;
                this.m_deployServerList = deployServerList;
                this.ListOfOperations = operList;
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, "Error in SetXML for WS ");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DDLGEN).TraceError, ex.Message);
                VsaiDB2Trace.FncData(436,1,ex.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceInfo);
		}
		/// <summary>
		/// restore the name id fields 
		/// </summary>
		public virtual void RestoreNameIDNumbers()
		{
			// This decrements a static counter shared by every WebService instance, not per
			// object.
			m_webSvcNum--;
		}

        			
		/// <summary>
		/// Invoked by the object when an object is actually created
		/// </summary>
		/// <param name="sql">SQL used to create the object</param>
		/// <returns></returns>
		public override int ExecuteCreateObject(string sql)
		{            
            // Parent must be a DataConn, or the cast throws.
            return ((DataConn)Parent).VsConnInst.WebServiceFolderProvider.ExecuteCreateObject(this, sql);
		}


		/// <summary>
		/// This overridable member is abstract but the implementation may not be abstract...
		/// </summary>
		/// <param name="newDbObject">The updated object from UI designer (ADXDBObject)</param>
		/// <param name="sql">The DDL</param>
		/// <returns></returns>
		public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
		{
				return 0;
		}

		/// <summary>
		/// This overridable member is abstract but the implementation may not be abstract...
		/// </summary>
		/// <param name="sql">The DDL</param>
		/// <returns></returns>
		public override int ExecuteDropObject(string sql)
		{
			return 0;
		}

		/// <summary>
		/// Overridable method that returns true if an objects information has changed and gets/sets XML information
		/// </summary>
		/// <param name="orig">The prior pass Designer UI object (ADXDBObject)</param>
		/// <returns>true is object is dirty, false otherwise</returns>
		public override bool IsDirty(Core orig)
		{
			try
			{
				// With no original to compare against, the object counts as unchanged.
				if (orig == null)
					return false;
                // If orig is not a WebService, origWS is null and the call throws, so the general
                // handler reports the object as not dirty.
                WebService origWS = orig as WebService;
                string origXml = origWS.GetXML();

				string xml = this.GetXML();
				// The check is an ordinal, case-sensitive comparison of the whole serialized XML.
				// Any difference in order, case or whitespace counts as an edit.
				if (string.Compare(origXml, xml, false) != 0)
				{
					return true;
				}
				return false;
			}
			catch(VSCreateDDLException e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(435,1,e.StackTrace);
				return true;
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceError, "Error in isDirtyMethod:" + e.Message);
				VsaiDB2Trace.FncData(435,2,e.StackTrace);
				return false;
			}		
		}

		/// <summary>
		/// Overridable method to get the object's XML for use in IsDirty
		/// </summary>
		/// <returns>string XML</returns>
		public override string GetXML()
		{
			string xmlString = "";
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			try
			{
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceInfo);
                VsaiDB2Trace.FncEntry(434);
				System.Xml.XmlElement rootNode = doc.CreateElement("NewDataSet");
				doc.AppendChild(rootNode);

                XmlNode NewproceduteWS = null;
                // The root element written here is WS, whereas SetWebServiceXML reads WEB_SERVICE.
                // That makes this output fit for comparing two objects in IsDirty, not for loading
                // back.
                NewproceduteWS = createAndAppendNode(doc, "WS", rootNode);
				if ( NewproceduteWS == null )
				{
					return xmlString;
				}

				XmlNode node = null;

				node = createAndAppendNode(doc, "WEBSVCENAME", NewproceduteWS);
				if (node != null)
					node.InnerText = Name;

				node = null;
                node = createAndAppendNode(doc, "NAMESPACEURI", NewproceduteWS);
                if (node != null)
                    node.InnerText = this.namespaceURI;

				node = null;
				node = createAndAppendNode(doc, "DEPLOYEDSRVR", NewproceduteWS);
				// This requires SetWebServiceXML to have filled the deploy list. Otherwise the
				// exception is caught and an empty string is returned.
				if (node != null)
					node.InnerText = this.m_deployServerList[0].ToString();

				node = null;
				node = createAndAppendNode(doc, "OPERCT", NewproceduteWS);
                if (node != null)
                    node.InnerText = this.m_listOfOperations.Count.ToString();

				node = null;
				GetOperationsXml(doc, NewproceduteWS);

				xmlString = doc.OuterXml;
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceError, "Error in GetXML for Table");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceError, e.Message);
				VsaiDB2Trace.FncData(434,1,e.StackTrace);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceInfo);
			return xmlString;
		}

		/// <summary>
		/// get the web service operations in xml format
		/// </summary>
		/// <param name="xdoc"></param>
		/// <param name="parentNode"></param>
		private void GetOperationsXml(System.Xml.XmlDocument xdoc, System.Xml.XmlNode parentNode)
		{
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceInfo);
                VsaiDB2Trace.FncEntry(433);
                // SortedList keys enumerate in ascending order, so operations serialize in key
                // order whatever order they were added in.
                IEnumerator keyList = this.m_listOfOperations.Keys.GetEnumerator();
                XmlNode nodeOPERS = null;
                nodeOPERS = createAndAppendNode(xdoc, "OPERATIONS", parentNode);
                if (nodeOPERS != null)
                {
                    while (keyList.MoveNext())
                    {
                        XmlNode nodeOPER = null;
                        nodeOPER = createAndAppendNode(xdoc, "OPERATION", nodeOPERS);

                        // Each value is expected to be a two-slot array holding the name and then
                        // the text.
                        string[] operList = this.m_listOfOperations[keyList.Current] as string[];
                        XmlNode node = null;
                        node = createAndAppendNode(xdoc, "OPERNAME", nodeOPER);
                        if (node != null)
                            node.InnerText = operList[0];

                        node = null;
                        node = createAndAppendNode(xdoc, "OPERTEXT", nodeOPER);
                        if (node != null)
                            node.InnerText = operList[1];
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceError, "Error in GetXML for Web Service Operations");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceError, e.Message);
                VsaiDB2Trace.FncData(433,1,e.StackTrace);
            }
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBM_OBJECTS).TraceInfo);
		}
		/// <summary>
		/// Ability to create a new instance of an object
		/// </summary>
		/// <returns></returns>
		public override Core Clone() 
		{
			// The clone depends on base.Clone producing a WebService. Any other result becomes
			// null.
			WebService cloned = base.Clone() as WebService;
			if (cloned == null) 
				return null;
			return cloned;
		} 
	}
}
