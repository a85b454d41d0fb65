namespace IBM.Data.Tools.Provider.DB2{
	using System;
	using System.Xml;

	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Utilities;
	using IBM.Data.Tools.Utilities.Common;
	using System.Data.Common;
	
	/// <summary>
	/// Summary description for VSTableDB2.
	/// </summary>
	public class VSTableDB2 : IBM.Data.Tools.Provider.Common.VSTable
	{
		#region fields and constructors
		string StatementSeparator = null;
		
		public VSTableDB2 (IBM.Data.Tools.Provider.Common.VSConnection vsConnection) : base (vsConnection)
		{
			StatementSeparator = IBM.Data.Tools.BravoZa.Core.StatementSeparator;
		}
		#endregion

		#region methods

		public override void CreateUIParamPropertyInst ()
		{
			this.UIParamPropertiesInst = new TableColumnPropertiesDB2(this.VsConnectionInst);
		}

		public override bool DeployMSWebService(string schemaName, string objectName)
		{
			// The names are joined into the SQL text without quoting, so names containing special
			// characters produce a different statement.
			VSCommand command = this.VsConnectionInst.CreateCommand("select * from " + schemaName + "." + objectName);
			return this.VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, command.DbCommandInst);
		}

		public override bool DeployIBMWebService(string schemaName, string objectName)
		{
			VSCommand command = this.VsConnectionInst.CreateCommand("select * from " + schemaName + "." + objectName);
			return this.VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, command.DbCommandInst);
		}
		
		public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
		{
			VsaiDB2Trace.FncEntry(69);
			string strTableXml = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
			XmlDocument xmldocTable = new XmlDocument();
			// Parsing sits outside the try, so malformed base XML throws to the caller rather than
			// being traced.
			xmldocTable.LoadXml(strTableXml);
			try
			{
				XmlNode privilegeTablesNode = null;
				privilegeTablesNode = xmldocTable.SelectSingleNode("NewDataSet/TABLE/PRIVILEGETABLES");
				string strPrivilegeTablesXml="";

				// When there are no privileges to merge, the base XML is returned unchanged. This
				// path skips the FncRetcode trace.
				if(privilegeTablesNode==null)
				{
					return strTableXml;
				}					
				strPrivilegeTablesXml=privilegeTablesNode.OuterXml;

				XmlDocument xmldocPrivilegeTablesXml = new XmlDocument();
				// The privilege list is copied into its own document so duplicates can be removed
				// without changing xmldocTable while it is being walked. The copy replaces the
				// original at the end.
				xmldocPrivilegeTablesXml.LoadXml(strPrivilegeTablesXml);
				XmlNodeList privilegeTableNodeList = xmldocPrivilegeTablesXml.SelectNodes("PRIVILEGETABLES/PRIVILEGETABLE");
				int privilegeTableNodeListCount = privilegeTableNodeList.Count;
				XmlDocument xmldoc = new XmlDocument();
				string cmdcontrol, cmdalter, cmddelete, cmdinsert, cmdindex, cmdselect, cmdreference, cmdupdate, cmdTrigger;
				for(int i=0; i<privilegeTableNodeListCount; i++)
				{
					// The per-right results are reset for each outer entry. Each one is written
					// straight back into the current node, so none of them carries over between
					// grantees.
					cmdcontrol = null; cmdalter = null; cmddelete = null; cmdinsert = null; cmdindex = null;
					cmdselect = null; cmdreference = null; cmdupdate = null;cmdTrigger = null;

					XmlNode privilegeTableNodeCurrent = privilegeTableNodeList[i];

					if (privilegeTableNodeCurrent != null && privilegeTableNodeCurrent.ParentNode != null)
					{
						XmlNode privilegeTypeNode = null;
						string granteeCurrent = null; string granteetypeCurrent = null;

						privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("GRANTEE");
						if (privilegeTypeNode != null)
							granteeCurrent = privilegeTypeNode.InnerXml;

						privilegeTypeNode = null;
						privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("GRANTEETYPE");
						if (privilegeTypeNode != null)
							granteetypeCurrent = privilegeTypeNode.InnerXml;

						// Only entries after i are compared, so every later duplicate folds into
						// the first occurrence of a grantee and grantee type. For entries A, B,
						// A', the right values of A' merge into A and A' is removed, leaving A and
						// B.
						for (int j=i+1; j<privilegeTableNodeListCount; j++)
						{
							string granteeTest=null; string granteetypeTest=null;
							XmlNode privilegeTableNodeTest = privilegeTableNodeList[j];
							if (privilegeTableNodeTest != null)
							{
								privilegeTypeNode = null;
								privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("GRANTEE");
								if (privilegeTypeNode != null)
									granteeTest = privilegeTypeNode.InnerXml;

								privilegeTypeNode = null;
								privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("GRANTEETYPE");
								if (privilegeTypeNode != null)
									granteetypeTest = privilegeTypeNode.InnerXml;

								// granteeCurrent and granteetypeCurrent are null when the current
								// entry has no GRANTEE or GRANTEETYPE element. Equals then throws,
								// the outer catch handles it, and the method returns the document
								// with the privileges node still in place and nothing merged.
								if (granteeCurrent.Equals(granteeTest) && granteetypeCurrent.Equals(granteetypeTest))
								{
									string CurrentValue = null; string TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Control".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Control".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdcontrol);
										// A right present only on the duplicate passes a null
										// CurrentValue, which counts as empty, and its element is
										// added to the current entry. The right present only on
										// the current entry is left as it is, because the
										// duplicate adds nothing to it.
										setPrivilegeValue(privilegeTableNodeCurrent, "Control".ToUpperInvariant(), cmdcontrol);
									}


									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Alter".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Alter".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdalter );
										setPrivilegeValue(privilegeTableNodeCurrent, "Alter".ToUpperInvariant(), cmdalter);
									}
									
									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Delete".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Delete".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmddelete );
										setPrivilegeValue(privilegeTableNodeCurrent, "Delete".ToUpperInvariant(), cmddelete);
									}

									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Insert".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Insert".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdinsert );
										setPrivilegeValue(privilegeTableNodeCurrent, "Insert".ToUpperInvariant(), cmdinsert);
									}


									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Index".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Index".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdindex);
										setPrivilegeValue(privilegeTableNodeCurrent, "Index".ToUpperInvariant(), cmdindex);
									}

									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Select".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Select".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdselect );
										setPrivilegeValue(privilegeTableNodeCurrent, "Select".ToUpperInvariant(), cmdselect);
									}

									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("References".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("References".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdreference);
										setPrivilegeValue(privilegeTableNodeCurrent, "References".ToUpperInvariant(), cmdreference);
									}

									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Update".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Update".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdupdate);
										setPrivilegeValue(privilegeTableNodeCurrent, "Update".ToUpperInvariant(), cmdupdate);
									}

									CurrentValue = null; TestValue = null;
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeCurrent.SelectSingleNode("Trigger".ToUpperInvariant());
									if (privilegeTypeNode != null)
										CurrentValue = privilegeTypeNode.InnerText;
						
									privilegeTypeNode = null;
									privilegeTypeNode = privilegeTableNodeTest.SelectSingleNode("Trigger".ToUpperInvariant());

									if (privilegeTypeNode != null)
									{
										TestValue = privilegeTypeNode.InnerText;
										processPrivilegeValues(CurrentValue, TestValue, out cmdTrigger);
										setPrivilegeValue(privilegeTableNodeCurrent, "Trigger".ToUpperInvariant(), cmdTrigger);
									}

									// The removed duplicate stays in privilegeTableNodeList,
									// because the list was taken once before the loops. A later
									// outer pass can still visit it, but its ParentNode is then
									// null, and the check before the inner loop skips it. This
									// keeps the first entry as the single merged entry.
									privilegeTableNodeTest.ParentNode.RemoveChild(privilegeTableNodeTest);
								}
							}

						}//for2

						
					}
				}//for1

				// The old PRIVILEGETABLES node is removed before the merged copy is appended, so
				// TABLE ends up with exactly one such node. ImportNode is required because the
				// copy belongs to a different XmlDocument.
				privilegeTablesNode.ParentNode.RemoveChild(privilegeTablesNode);
				XmlNode tmpPrivilegesTablesNode = xmldocTable.ImportNode(xmldocPrivilegeTablesXml.DocumentElement, true);
				XmlNode tableNode = xmldocTable.DocumentElement.SelectSingleNode("TABLE");
				// If there is no TABLE element, the old node has already been removed and nothing
				// is appended. The privileges are then missing from the returned XML.
				if (tableNode!=null) {tableNode.AppendChild(tmpPrivilegesTablesNode);}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_METADATA_MASSAGER).TraceError, "Error in massaging xml for duplicates for Privileges in VSTableDB2 ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_METADATA_MASSAGER).TraceError, e.Message);
				VsaiDB2Trace.FncData(69, 1, "Error in massaging xml for duplicates for Privileges in VSTableDB2 "+e.Message);
			}
			VsaiDB2Trace.FncRetcode(69, 0);
			return xmldocTable.OuterXml;
		}
		#endregion methods

		#region helpers
		/// <summary>
		/// Merges two privilege flags into the stronger one: "G" beats "Y", and "Y" beats anything
		/// else. Equal values (compared ignoring case) keep origValue's casing. When origValue is
		/// neither "G" nor "Y", availValue is returned unchanged. For example ("Y","G") gives "G",
		/// ("N","Y") gives "Y", ("G","N") gives "G". A null origValue counts as empty; availValue
		/// must be non-null, because ToUpperInvariant is called on it.
		/// </summary>
		public void processPrivilegeValues(string origValue, string availValue, out string value)
		{
			if (origValue == null)
				origValue = "";
			if (origValue.ToUpperInvariant().Equals(availValue.ToUpperInvariant()))
			{
				value = origValue;
				return;
			} 
			else if (origValue.ToUpperInvariant().Equals("G"))
			{
				value = "G";
				return;
			}
			else if (origValue.ToUpperInvariant().Equals("Y"))
			{
				if (availValue.ToUpperInvariant().Equals("G"))
				{
					value = "G";
					return;
				}
				else
				{
					value = "Y";
					return;
				}
			}
			else
			{
				value = availValue ;
				return;
			}
		}

		/// <summary>
		/// Sets the right's element of a privilege entry, adding it when the entry has none.
		/// </summary>
		private void setPrivilegeValue(XmlNode privilegeTableNode, string name, string value)
		{
			XmlNode node = privilegeTableNode.SelectSingleNode(name);
			if (node == null)
				node = privilegeTableNode.AppendChild(privilegeTableNode.OwnerDocument.CreateElement(name));
			node.InnerText = value;
		}
		#endregion helpers
    }
}
