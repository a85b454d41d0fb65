/*
 * Supplies the DB2 form of the table object. It builds SELECT-all commands for deploying a table
 * as a web service, and it reworks the deep XML description of a table so that each grantee
 * appears only once in its privilege list. GetXmlDbObjectDetailsDeep takes the base XML and copies
 * the PRIVILEGETABLES element into a separate document. In that copy it folds every later row with
 * the same GRANTEE and GRANTEETYPE into the first such row through processPrivilegeValues, removes
 * the folded rows, and then puts the merged copy back under TABLE. processPrivilegeValues ranks G
 * above Y above any other flag.
 */
using System;
using System.Data.OleDb;
using System.Runtime.CompilerServices;
using System.Xml;
using Microsoft.VisualStudio.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.Win32;

namespace IBM.Data.Tools.Provider.DB2
{
	public class VSTableDB2 : VSTable
	{
		public VSTableDB2(VSConnection vsConnection) : base(vsConnection)
		{
			this.statementSeparator = Core.StatementSeparator;
		}

		/// <summary>
		/// Gives this table the DB2 column property set, built on the same connection the table
		/// uses.
		/// </summary>
		public override void CreateUIParamPropertyInst()
		{
			this.UIParamPropertiesInst = new TableColumnPropertiesDB2(base.VsConnectionInst);
		}

		public override bool DeployMSWebService(string schemaName, string objectName)
		{
			// The command is only created here, not run; the web service provider receives its
			// underlying DbCommand together with the schema and object names.
			string commandText = "select * from " + schemaName + "." + objectName;
			VSCommand vscommand = base.VsConnectionInst.CreateCommand(commandText);
			return base.VsConnectionInst.MSWebServiceProvider.DeployMSWebService(schemaName, objectName, vscommand.DbCommandInst);
		}

		public override bool DeployIBMWebService(string schemaName, string objectName)
		{
			string commandText = "select * from " + schemaName + "." + objectName;
			VSCommand vscommand = base.VsConnectionInst.CreateCommand(commandText);
			return base.VsConnectionInst.IBMWebServiceProvider.DeployIBMWebService(schemaName, objectName, vscommand.DbCommandInst);
		}

		public override string GetXmlDbObjectDetailsDeep(string schemaName, string uniqueName)
		{
			// Starts from the base class XML; when NewDataSet/TABLE has no PRIVILEGETABLES
			// element, that text is returned unchanged.
			string s = base.GetXmlDbObjectDetailsDeep(schemaName, uniqueName);
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(s);
			try
			{
				XmlNode xmlNode = xmlDocument.SelectSingleNode("NewDataSet/TABLE/PRIVILEGETABLES");
				if (xmlNode == null)
				{
					return s;
				}
				// Merging works on a separate copy of the privilege list, so xmlDocument stays
				// untouched until the loop ends, and an exception inside the loop leaves the
				// original XML for the return at the end.
				string outerXml = xmlNode.OuterXml;
				XmlDocument newPrivilegeDoc = new XmlDocument();
				newPrivilegeDoc.LoadXml(outerXml);
				XmlNodeList xmlNodeList = newPrivilegeDoc.SelectNodes("PRIVILEGETABLES/PRIVILEGETABLE");
				// The count is read once and merged rows are never taken out of this list, which
				// is why each row is checked for a parent below.
				int num = xmlNodeList.Count;
				for (int j = 0; j < num; j++)
				{
					string outputValue = null;
					string outputValue2 = null;
					string outputValue3 = null;
					string outputValue4 = null;
					string outputValue5 = null;
					string outputValue6 = null;
					string outputValue7 = null;
					string outputValue8 = null;
					string outputValue9 = null;
					XmlNode xmlNode2 = xmlNodeList[j];
					// A row with no parent was already folded into an earlier row and removed, so
					// it is skipped as a merge target.
					if (xmlNode2 != null && xmlNode2.ParentNode != null)
					{
						string compareKey2 = null;
						string granteeType2 = null;
						XmlNode xmlNode4 = xmlNode2.SelectSingleNode("GRANTEE");
						if (xmlNode4 != null)
						{
							compareKey2 = xmlNode4.InnerXml;
						}
						xmlNode4 = xmlNode2.SelectSingleNode("GRANTEETYPE");
						if (xmlNode4 != null)
						{
							granteeType2 = xmlNode4.InnerXml;
						}
						// Only rows after j are compared, so the first row for a grantee is always
						// the one kept and each later duplicate is folded into it.
						for (int k = j + 1; k < num; k++)
						{
							string compareKey = null;
							string granteeType = null;
							XmlNode xmlNode3 = xmlNodeList[k];
							if (xmlNode3 != null)
							{
								xmlNode4 = xmlNode3.SelectSingleNode("GRANTEE");
								if (xmlNode4 != null)
								{
									compareKey = xmlNode4.InnerXml;
								}
								xmlNode4 = xmlNode3.SelectSingleNode("GRANTEETYPE");
								if (xmlNode4 != null)
								{
									granteeType = xmlNode4.InnerXml;
								}
								// Rows match when both the GRANTEE and GRANTEETYPE texts are
								// equal, case included; the same grantee under a different grantee
								// type stays a separate row.
								if (compareKey2.Equals(compareKey) && granteeType2.Equals(granteeType))
								{
									string originalValue = null;
									string availableValue = null;
									// Each privilege column is merged the same way. The code reads
									// the kept row's value and the duplicate's value, and when the
									// duplicate has that element it overwrites the kept row with
									// the stronger of the two. Example: a kept SELECT of Y and a
									// duplicate SELECT of G leave G on the kept row.
									xmlNode4 = xmlNode2.SelectSingleNode("Control".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Control".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue);
										this.setPrivilegeValue(xmlNode2, "Control".ToUpper(), outputValue);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("Alter".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Alter".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue2);
										this.setPrivilegeValue(xmlNode2, "Alter".ToUpper(), outputValue2);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("Delete".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Delete".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue5);
										this.setPrivilegeValue(xmlNode2, "Delete".ToUpper(), outputValue5);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("Insert".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Insert".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue9);
										this.setPrivilegeValue(xmlNode2, "Insert".ToUpper(), outputValue9);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("Index".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Index".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue4);
										this.setPrivilegeValue(xmlNode2, "Index".ToUpper(), outputValue4);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("Select".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Select".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue6);
										this.setPrivilegeValue(xmlNode2, "Select".ToUpper(), outputValue6);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("References".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("References".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue3);
										this.setPrivilegeValue(xmlNode2, "References".ToUpper(), outputValue3);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("Update".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Update".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue8);
										this.setPrivilegeValue(xmlNode2, "Update".ToUpper(), outputValue8);
									}
									originalValue = null;
									availableValue = null;
									xmlNode4 = xmlNode2.SelectSingleNode("Trigger".ToUpper());
									if (xmlNode4 != null)
									{
										originalValue = xmlNode4.InnerText;
									}
									xmlNode4 = xmlNode3.SelectSingleNode("Trigger".ToUpper());
									if (xmlNode4 != null)
									{
										availableValue = xmlNode4.InnerText;
										this.processPrivilegeValues(originalValue, availableValue, out outputValue7);
										this.setPrivilegeValue(xmlNode2, "Trigger".ToUpper(), outputValue7);
									}
									// Once all nine columns (CONTROL, ALTER, DELETE, INSERT,
									// INDEX, SELECT, REFERENCES, UPDATE, TRIGGER) are folded in,
									// the duplicate row is removed from the copy.
									xmlNode3.ParentNode.RemoveChild(xmlNode3);
								}
							}
						}
					}
				}
				// The old privilege element is removed and the merged copy is imported, because a
				// node from another XmlDocument must be imported before it can be appended; it
				// ends up as the last child of TABLE.
				xmlNode.ParentNode.RemoveChild(xmlNode);
				XmlNode node = xmlDocument.ImportNode(newPrivilegeDoc.DocumentElement, true);
				XmlNode xmlNode5 = xmlDocument.DocumentElement.SelectSingleNode("TABLE");
				if (xmlNode5 != null)
				{
					xmlNode5.AppendChild(node);
				}
			}
			catch (Exception ex)
			{
				// Failures are only traced, and the method still returns whatever xmlDocument
				// holds at this point.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTableDB2).TraceError, "Error in massaging xml for duplicates for Privileges in VSTableDB2 ");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.ProviderTableDB2).TraceError, ex.Message);
			}
			return xmlDocument.OuterXml;
		}

		/// <summary>
		/// Picks the stronger of two privilege flags, comparing without regard to case. Equal flags
		/// return the original as given, G wins over anything, Y wins over anything but G, and
		/// otherwise the second value is taken. Example: Y and G give G; G and Y give G; Y and an
		/// empty string give Y; an empty string and Y give Y.
		/// </summary>
		public void processPrivilegeValues(string origValue, string availValue, out string value)
		{
			if (origValue == null)
			{
				origValue = string.Empty;
			}
			if (!origValue.ToUpper().Equals(availValue.ToUpper()))
			{
				if (origValue.ToUpper().Equals("G"))
				{
					value = "G";
				}
				else if (origValue.ToUpper().Equals("Y"))
				{
					if (availValue.ToUpper().Equals("G"))
					{
						value = "G";
					}
					else
					{
						value = "Y";
					}
				}
				else
				{
					value = availValue;
				}
			}
			else
			{
				// Returning origValue keeps its own case, so g and G give g.
				value = origValue;
			}
		}

		private void setPrivilegeValue(XmlNode row, string name, string value)
		{
			XmlNode node = row.SelectSingleNode(name);
			if (node == null)
			{
				node = row.AppendChild(row.OwnerDocument.CreateElement(name));
			}
			node.InnerText = value;
		}

		private string statementSeparator;
	}
}
