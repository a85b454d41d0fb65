/*
 * Static helpers over XmlDocument for the XML cache and user settings. They cover tag and
 * attribute reads, XPath lookups, a well-formedness check, and building a settings instance from a
 * template with "NLS:" ids resolved. They also copy setting values between documents and get or
 * set tools settings, either globally or per data connection. The setters and getters for tools
 * settings use getOrCreateNode and getNode. A getter only reads an existing ToolsSettings/<tag>
 * element. A setter first creates any missing ToolsSettings and tag elements, then writes the
 * text. Values placed inside XPath literals are quoted by getXPathFixChar with the quote character
 * the value lacks.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;

// db2vcutl.dll : .NET Class Library supporting xml infrastructures 
namespace IBM.Data.Tools.db2vcxml
{
		/// <summary>
		/// Reads all system/user setting information from Xml Cache
		/// </summary>
    public class XmlUtil
    {
        public XmlUtil()
        {
        }

        /// <summary>
        /// tagName is an XPath evaluated from the root element, so "A/B" reads a grandchild.
        /// Returns the first match's inner text, or null for empty arguments or no match. Malformed
        /// XML is not caught here: LoadXml throws to the caller.
        /// </summary>
        public static string getTag(string xml, string tagName)
				{
            string tag = null;
            if (xml != null && xml.Length != 0 && tagName != null && tagName.Length != 0)
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                if (doc != null)
                {
                    XmlNode node = doc.DocumentElement.SelectSingleNode(tagName);
                    if (node != null)
                    {
                        tag = node.InnerText;
                    }
                }
            }
            return tag;
				} // getTag(string xml
        
        /// <summary>
        /// Same lookup on a loaded document. A document with no root element has a null
        /// DocumentElement, so the call throws.
        /// </summary>
        public static string getTag(XmlDocument doc, string tagName)
				{
            string tag = null;
            if (doc != null && tagName != null && tagName.Length != 0)
            {
                XmlNode node = doc.DocumentElement.SelectSingleNode(tagName);
                if (node != null)
                {
                    tag = node.InnerText;
                }
            }
            return tag;
				} // getTag(XmlDocument doc


        /// <summary>
        /// The XPath is evaluated from the document node. The result is the outer XML of the first
        /// match's parent, so "//COLUMN" matching a COLUMN inside COLUMNS returns the whole COLUMNS
        /// element. No match gives null.
        /// </summary>
        public static string getXmlForTags(XmlDocument doc, string xPath) 
		{
			XmlNodeList childNodes = doc.SelectNodes(xPath);
			if ( null != childNodes && childNodes.Count != 0)
			{
				return childNodes[0].ParentNode.OuterXml;
			}
            return null;
		} // getXmlForTags

		/// <summary>
		/// Returns the inner text of the first XPath match, or null.
		/// </summary>
		public static string getXmlForTag(XmlDocument doc, string xPath) 
		{
            XmlNode childNode = doc.SelectSingleNode(xPath);
            if (childNode != null)
            {
                return childNode.InnerText;
            }
            return null;
		} // getXmlForTag

        /// <summary>
        /// Returns the matching nodes, possibly an empty list.
        /// </summary>
        public static XmlNodeList getXmlNodesForTags(XmlDocument doc, string xPath)
		{
		    return doc.SelectNodes(xPath);
		} // getXmlNodesForTag
    /// <summary>
    /// Only attributes of the parsed root element are searched. Matching is case sensitive and
    /// stops at the first hit. convertXmlStringToDataSet passes a node's OuterXml so that node
    /// becomes the root. Any parse error is swallowed and gives null.
    /// </summary>
    public static string getXmlAttribute(string docStr, string attribName)
		{
			string attribVal = null;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				if (docStr != null && docStr.Length != 0 &&
					attribName != null && attribName.Length != 0)
				{
					doc.LoadXml(docStr);
					XmlAttributeCollection myAttributes = doc.DocumentElement.Attributes;
					foreach (XmlAttribute attrib in myAttributes)
					{
						if (attrib.Name.Equals(attribName))
						{
							attribVal = attrib.Value; 
							break;
						} 
					} // foreach
				}
			} 
			catch
			{
                //do nothing
			}
			return attribVal;
		}
        

		/// <summary>
		/// Builds a new document from a settings template. It starts with an XML declaration and a
		/// copy of the template root. Each group below the root and each setting below a group
		/// becomes an element named by its "node" attribute, which may be an NLS: id. Template
		/// element names are not carried over, and any template attribute without a case below is
		/// dropped.
		/// </summary>
		public static bool fixTemplateToInstance(XmlDocument inDoc, out XmlDocument fixedDoc) 
		{
			bool bRC = false;
			fixedDoc = new XmlDocument();
			string encoding = _CNLS.getXmlEncoding(); // read encoding from cnls
			// With no encoding configured, the declaration falls back to ISO-8859-1.
			if (encoding == null || encoding.Length == 0) encoding = "ISO-8859-1";
			XmlDeclaration xmldecl;
			xmldecl = fixedDoc.CreateXmlDeclaration("1.0", encoding, ""); 
			if (xmldecl != null)
			{
				fixedDoc.AppendChild(xmldecl);
			}

			XmlNode clonedRootNode;
			// false makes a shallow import: the root's attributes are copied but none of its
			// children.
			clonedRootNode = fixedDoc.ImportNode(inDoc.DocumentElement, false);
			if (clonedRootNode != null)
			{
				fixedDoc.AppendChild(clonedRootNode);
			}
			if (fixedDoc != null && inDoc != null)
			{
				// each child of template root node
				XmlNode cNode = inDoc.DocumentElement.FirstChild;
                XmlElement appendNode = null;
                string strToFix = null;

				while (cNode != null)
				{
                    XmlAttributeCollection attribCol;
					attribCol = cNode.Attributes;
					// Attributes are handled in document order. appendNode is not reset per group,
					// so a description or name read before a group's "node" attribute attaches to
					// the element made for the previous group.
					foreach (XmlAttribute attrib in attribCol)
					{
						if (attrib.Name.Equals(UserSettings.node.ToString()))
						{	
							if (fixNLSId(attrib.Value, out strToFix)) 
							{
								// CreateElement throws if the resolved text is not a valid XML
								// name, for example one containing a space.
								appendNode = fixedDoc.CreateElement(strToFix);
								if (appendNode != null)
								{
									clonedRootNode.AppendChild(appendNode);
								}
							}
						}
                        if (attrib.Name.Equals(UserSettings.description.ToString()) &&
                            appendNode != null)
                        {
                            if (fixNLSId(attrib.Value, out strToFix))
                            {
                                XmlAttribute newAttrib = fixedDoc.CreateAttribute(attrib.Name);
                                newAttrib.Value = strToFix;
                                appendNode.Attributes.Append(newAttrib);
                            }                           
                        } // description
                        if (attrib.Name.Equals(UserSettings.name.ToString()) &&
                            appendNode != null)
                        {
                            if (fixNLSId(attrib.Value, out strToFix))
                            {
                                XmlAttribute newNameAttrib = fixedDoc.CreateAttribute(attrib.Name);
                                newNameAttrib.Value = strToFix;
                                appendNode.Attributes.Append(newNameAttrib);
                            }                           
                        } // name
					} // for attrib

                    XmlNode cChildNode = cNode.FirstChild;
                    XmlElement childElem = null;
                    // Settings become children of the current group's element. If no group element
                    // exists yet, a setting's element is made but not attached to the document.
                    while (cChildNode != null)
                    {
                        attribCol = cChildNode.Attributes;
                        foreach (XmlAttribute attrib in attribCol)
                        {
                            if (attrib.Name.Equals(UserSettings.node.ToString()))
                            {
                                if (fixNLSId(attrib.Value, out strToFix))
                                {
                                    childElem = fixedDoc.CreateElement(strToFix);
                                    if (childElem != null && appendNode != null)
                                    {
                                        appendNode.AppendChild(childElem);
                                    }
                                }
                            }
                            if (attrib.Name.Equals(UserSettings.description.ToString()) &&
                                childElem != null)
                            {
                                if (fixNLSId(attrib.Value, out strToFix))
                                {
                                    XmlAttribute newAttrib = fixedDoc.CreateAttribute(attrib.Name);
                                    newAttrib.Value = strToFix;
                                    childElem.Attributes.Append(newAttrib);
                                }
                            } // description
                            if (attrib.Name.Equals(UserSettings.val.ToString()) &&
                                childElem != null)
                            {
                                if (fixNLSId(attrib.Value, out strToFix))
                                {
                                    XmlAttribute newValAttrib = fixedDoc.CreateAttribute(attrib.Name);
                                    newValAttrib.Value = strToFix;
                                    childElem.Attributes.Append(newValAttrib);
                                }
                            } // value
                            if (attrib.Name.Equals(UserSettings.type.ToString()) &&
                                childElem != null)
                            {
                                if (fixNLSId(attrib.Value, out strToFix))
                                {
                                    XmlAttribute newNameAttrib = fixedDoc.CreateAttribute(attrib.Name);
                                    newNameAttrib.Value = strToFix;
                                    childElem.Attributes.Append(newNameAttrib);
                                }
                            } // type
                            if (attrib.Name.Equals(UserSettings.name.ToString()) &&
                                childElem != null)
                            {
                                if (fixNLSId(attrib.Value, out strToFix))
                                {
                                    XmlAttribute newNameAttrib = fixedDoc.CreateAttribute(attrib.Name);
                                    newNameAttrib.Value = strToFix;
                                    childElem.Attributes.Append(newNameAttrib);
                                }
                            } // name
                        } // for attrib in attribCol
                        cChildNode = cChildNode.NextSibling;
                    } // while cChildNode
					cNode = cNode.NextSibling;
				} // while
				bRC = true;
			}
			return bRC;
		} // fixTemplateToInstance()

		/// <summary>
		/// Strings starting with "NLS:" are replaced by CNLS.loadString of the rest, so "NLS:ABC"
		/// becomes loadString("ABC"). Other strings, and "NLS:" alone, come back unchanged. Null
		/// returns false with fixedStr null. If loadString throws, the result is false and fixedStr
		/// keeps the original text.
		/// </summary>
		public static bool fixNLSId(string strToFix, out string fixedStr)
		{
			bool bRC = false;
			fixedStr = null;
			try
			{
				if (strToFix != null)
				{
					fixedStr = strToFix;
					if (strToFix.StartsWith("NLS:"))
					{
						string strID = strToFix.Substring("NLS:".Length);
						if (strID != null && strID.Length != 0)
						{
							fixedStr = CNLS.loadString(strID);
						}
					}
					bRC = true;
				}
			}
			catch 
			{
				bRC = false;
			}
			return bRC;
		} // fixNLSId()
 

        public static bool fixNLSIds(ref XmlDocument userSettingsInstance)
        {
            return true;
        }

        /// <summary>
        /// Returns true only when a matching attribute has a non-empty value. An empty value is
        /// still copied to val, but false is returned.
        /// </summary>
        public static bool getAttribute(XmlNode node, string attributeName, out string val)
		{
			bool bRC = false;
			val = null;
			if (node == null || attributeName == null || attributeName.Length == 0)
			{
				return bRC;
			}
			foreach (XmlAttribute attrib in node.Attributes)
			{
				if (attrib.Name != null && attrib.Name.Length != 0 && string.Compare(attrib.Name, attributeName) == 0)
				{
					val = attrib.Value;
					if (val != null && val.Length != 0)
					{
						bRC = true;
					}
				}
			}
			return bRC;
		} // getAttribute()


 
        /// <summary>
        /// Checks well-formedness only; no schema is applied. doc is always a new non-null
        /// document. Null or empty input returns false without parsing. With XmlResolver null,
        /// external DTDs and entities are not fetched.
        /// </summary>
        public static bool bIsValidXml(string xml, out XmlDocument doc)
        {
            bool bIsValid = false;
            doc = new XmlDocument();
            doc.XmlResolver = null;
            if (xml != null && xml.Length != 0)
            {
                try
                {
                    doc.LoadXml(xml);
                    bIsValid = true;
                }
                catch
                {
                    bIsValid = false;
                }
            }
            return bIsValid;
        }
        
        /// <summary>
        /// Writes a message to the trace listeners, as an error unless isError is false.
        /// </summary>
        public static void logMessage(string message, bool isError)
        {
            if (isError)
                System.Diagnostics.Trace.TraceError(message);
            else
                System.Diagnostics.Trace.TraceInformation(message);
        }

        /// <summary>
        /// Logs at error level.
        /// </summary>
        public static void logMessage(string message)
        {
            logMessage(message, true);
        }

        /// <summary>
        /// True only when the root element carries a non-empty refreshTimeStamp attribute, which is
        /// then returned.
        /// </summary>
        public static bool getRefreshTimestamp(string xml, out string refreshTimestamp)
        {
            bool bRC = false;
            refreshTimestamp = null;
            try
            {
                XmlDocument doc = null;
                if (StringUtil.bIsStringValid(xml)
                     && bIsValidXml(xml, out doc)
                     && doc.DocumentElement != null
                     && doc.DocumentElement.Attributes != null)
                {
                    foreach (XmlAttribute attrib in doc.DocumentElement.Attributes)
                    {
                        if (string.Compare(attrib.Name, CacheElem.refreshTimeStamp.ToString()) == 0
                            && StringUtil.bIsStringValid(attrib.Value))
                        {
                            refreshTimestamp = attrib.Value;
                            bRC = true;                            
                        }
                    }
                }
            }
            catch
            {
                bRC = false;
            }
            return bRC;
        }

        /// <summary>
        /// Replaces characters with entity text in place. The double space is handled first, so "a
        /// b" becomes "a &amp;nbsp;b"; "a&lt;b" becomes "a&amp;lt;b". Ampersands already present
        /// are left alone. Empty input returns false unchanged.
        /// </summary>
        public static bool fixXpathForXmlChars(ref string xPath)
        {
            bool bRC = false;
            try
            {
                if (!StringUtil.bIsStringValid(xPath))
                {
                    return bRC;
                }                
                StringBuilder stb = new StringBuilder(xPath);
                stb.Replace("  ", " &nbsp;");
                stb.Replace("<", "&lt;");
                stb.Replace(">", "&gt;");
                stb.Replace("\"", "&quot;");
                stb.Replace("'", "&apos;");
                xPath = stb.ToString();
                bRC = true;
            }
            catch
            {
                bRC = false;
            }

            return bRC;
        }

        /// <summary>
        /// An XPath 1.0 literal cannot contain its own delimiter, so a value with a double quote
        /// gets single quotes, for example O"N gives '. Otherwise, including empty values, the
        /// double quote is used. A value with both kinds has no valid quoting.
        /// </summary>
        public static bool getXPathFixChar(string val, out string fixChar)
        {
            bool bRC = false;
            fixChar = "\"";
            try
            {
                if (!StringUtil.bIsStringValid(val))
                {
                    bRC = true;
                    return bRC;
                }
                if (val.IndexOf("\"") >= 0)
                {
                    fixChar = "'";
                }
                bRC = true;
            }
            catch
            {
                bRC = false;
            }
            return bRC;
        }

        /// <summary>
        /// Copies each val of a source setting, two levels below the root, onto the target setting
        /// with the same group, element, description, name and type. Target settings absent from
        /// the source are untouched. Source settings absent from the target are not added. The
        /// result is true even when nothing matched.
        /// </summary>
        public static bool migrateXmlFile(XmlDocument source, XmlDocument target)
        {
            bool bRC = false;
            try
            {
                if (source == null || source.DocumentElement == null ||
                    target == null || target.DocumentElement == null)
                {
                    return bRC;
                }
                // parse source doc, find setting, find xpath on target doc, if found then replace value, if not continue
                XmlNode cNode, child;
                XmlAttribute val;

                string tPath;
                XmlNode tNode;
                XmlAttribute tVal;

                for (cNode = source.DocumentElement.FirstChild; cNode != null; cNode = cNode.NextSibling)
                {
                    for (child = cNode.FirstChild; child != null; child = child.NextSibling)
                    {
                        val = child.Attributes[UserSettings.val.ToString()];
                        if ((val != null) && (val.Value != null))
                        {
                            // The path is built from e.g. Group/Item[@description="d" and
                            // @name="n" and @type="t"], each value quoted by getXPathFixChar.
                            // A setting lacking one of these attributes, or with a value holding
                            // both quote kinds, is skipped.
                            XmlAttribute sDesc = child.Attributes[UserSettings.description.ToString()];
                            XmlAttribute sName = child.Attributes[UserSettings.name.ToString()];
                            XmlAttribute sType = child.Attributes[UserSettings.type.ToString()];
                            if (sDesc == null || sName == null || sType == null ||
                                hasBothQuotes(sDesc.Value) || hasBothQuotes(sName.Value) || hasBothQuotes(sType.Value))
                            {
                                continue;
                            }
                            string dq, nq, tq;
                            getXPathFixChar(sDesc.Value, out dq);
                            getXPathFixChar(sName.Value, out nq);
                            getXPathFixChar(sType.Value, out tq);
                            tPath =
                                cNode.Name
                                + "/"
                                + child.Name
                                + "["
                                + "@" + UserSettings.description.ToString()
                                + "=" + dq
                                + sDesc.Value
                                + dq
                                + " " + "and" + " "
                                + "@" + UserSettings.name.ToString()
                                + "=" + nq
                                + sName.Value
                                + nq
                                + " " + "and" + " "
                                + "@" + UserSettings.type.ToString()
                                + "=" + tq
                                + sType.Value
                                + tq
                                + "]"
                                ;
                            tNode = target.DocumentElement.SelectSingleNode(tPath);
                            if (tNode != null)
                            {
                                tVal = tNode.Attributes[UserSettings.val.ToString()];
                                if (tVal != null)
                                {
                                    tVal.Value = val.Value;
                                }
                            }
                        }
                    }
                }

                bRC = true;
            }
            catch
            {
                bRC = false;
            }
            return bRC;
        }

        /// <summary>
        /// Marks values that no single quote character can wrap in an XPath literal.
        /// </summary>
        private static bool hasBothQuotes(string s)
        {
            return s != null && s.IndexOf('"') >= 0 && s.IndexOf('\'') >= 0;
        }

        public static bool getToolsSetting(string settingTag, XmlDocument dom, out string settingVal)
        {
            bool bRC = false;
            settingVal = null;
            try
            {
                if (!StringUtil.bIsStringValid(settingTag) || dom == null)
                {
                    return bRC;
                }
                XmlNode node = null;
                if (getNode(settingTag, dom, out node))
                {
                    settingVal = node.InnerText;
                    if (StringUtil.bIsStringValid(settingVal))
                    {
                        bRC = true;
                    }
                }
            }
            catch
            {
                bRC = false;
            }
            return bRC;
        }
        
        /// <summary>
        /// An empty value is rejected, so this cannot clear a setting. Missing elements are created
        /// in dom before the text is set.
        /// </summary>
        public static bool setToolsSetting(string settingTag, string settingVal, ref XmlDocument dom)
        {
            bool bRC = false;
            if (!StringUtil.bIsStringValid(settingVal))
            {
                return bRC;
            }
            try
            {
                XmlNode node = null;
                if (getOrCreateNode(settingTag, dom, out node))
                {
                    node.InnerText = settingVal;
                    bRC = true;
                }
            }
            catch
            {
                bRC = false;
            }
            return bRC;
        }

        /// <summary>
        /// Per-connection read. A connection name containing both quote kinds produces an XPath
        /// that fails to parse; the exception is caught and false returned.
        /// </summary>
        public static bool getToolsSetting(string settingTag, string connName, XmlDocument dom, out string settingVal)
        {
            bool bRC = false;
            settingVal = null;
            try
            {
                XmlNode node = null;
                if (getNode(settingTag, connName, dom, out node))
                {
                    settingVal = node.InnerText;
                    if (StringUtil.bIsStringValid(settingVal))
                    {
                        bRC = true;
                    }
                }
            }
            catch
            {
                bRC = false;
            }
            return bRC;
        }

        /// <summary>
        /// Per-connection write. Nothing is created when no DATACONNECTION element with that
        /// DBCONNNAME exists.
        /// </summary>
        public static bool setToolsSetting(string settingTag, string connName, string settingVal, ref XmlDocument dom)
        {
            bool bRC = false;
            if (!StringUtil.bIsStringValid(settingVal))
            {
                return bRC;
            }
            try
            {
                XmlNode node = null;
                if (getOrCreateNode(settingTag, connName, dom, out node))
                {
                    node.InnerText = settingVal;
                    bRC = true;
                }
            }
            catch
            {
                bRC = false;
            }
            return bRC;
        }

        /// <summary>
        /// The paths start at the document node, so the root element must be DATACONNECTIONS. If
        /// the setting is missing, the connection's ToolsSettings is found or appended, and an
        /// empty settingTag element is added under it.
        /// </summary>
        internal static bool getOrCreateNode(string settingTag, string connName, XmlDocument dom, out XmlNode node)
        {
            bool bRC = false;
            node = null;
            if (!getNode(settingTag, connName, dom, out node))
            {
                XmlNode dconNode, dType, tsNode;
                string xPath;
                string fixChar = "\"";
                getXPathFixChar(connName, out fixChar);
                xPath = CacheElem.DATACONNECTION.ToString() + "S/"
                    + CacheElem.DATACONNECTION.ToString()
                    + "[@" + "DBCONNNAME"
                    + "=" + fixChar + connName + fixChar + "]"
                    + "/" + "ToolsSettings"
                    ;
                node = dom.SelectSingleNode(xPath);
                if (node == null)
                {
                    tsNode = dom.CreateElement("ToolsSettings");
                    if (tsNode != null)
                    {
                        xPath = CacheElem.DATACONNECTION.ToString() + "S/"
                            + CacheElem.DATACONNECTION.ToString()
                            + "[@" + "DBCONNNAME"
                            + "=" + fixChar + connName + fixChar + "]";
                        dType = dom.SelectSingleNode(xPath);
                        if (dType != null)
                        {
                            dType.AppendChild(tsNode);
                            node = tsNode;
                        }
                    }

                }
                if (node != null)
                {
                    // settingTag serves both as an XPath step and as an element name. A multi-step
                    // tag like "A/B" can be found by getNode, but CreateElement throws for it.
                    dconNode = dom.CreateElement(settingTag);
                    if (dconNode != null)
                    {
                        node.AppendChild(dconNode);
                        node = dconNode;
                        bRC = true;
                    }
                }
            }
            else
            {
                bRC = true;
            }
            return bRC;
        }

        internal static bool getNode(string settingTag, string connName, XmlDocument dom, out XmlNode node)
        {
            bool bRC = false;
            node = null;
            if (!StringUtil.bIsStringValid(settingTag) || !StringUtil.bIsStringValid(connName) || dom == null)
            {
                return bRC;
            }            
            string xPath;
            string fixChar = "\"";
            getXPathFixChar(connName, out fixChar);
            xPath = CacheElem.DATACONNECTION.ToString() + "S/"
                + CacheElem.DATACONNECTION.ToString() 
                + "[@" + "DBCONNNAME" 
                + "=" + fixChar + connName + fixChar + "]" 
                + "/" + "ToolsSettings" + "/" + settingTag;
            node =  dom.SelectSingleNode(xPath);
            if (node != null)
            {
                bRC = true;
            }
            return bRC;
        }


        /// <summary>
        /// Global settings live under the root element's ToolsSettings (DATACONNECTIONS of the
        /// object model's cache, VSCACHES of the VS cache); a missing ToolsSettings is appended to
        /// the root element.
        /// </summary>
        internal static bool getOrCreateNode(string settingTag, XmlDocument dom, out XmlNode node)
        {
            bool bRC = false;
            node = null;
            if (!getNode(settingTag, dom, out node))
            {
                XmlNode dconNode, dType, tsNode;
                string xPath;
                // "*" matches whatever root element the document has, and the first ToolsSettings
                // under it is used.
                xPath = "*/" + "ToolsSettings";
                node = dom.SelectSingleNode(xPath);
                if (node == null)
                {
                    tsNode = dom.CreateElement("ToolsSettings");
                    if (tsNode != null)
                    {   
                        dom.DocumentElement.AppendChild(tsNode);
                        node = tsNode;
                    }

                }
                if (node != null)
                {
                    dconNode = dom.CreateElement(settingTag);
                    if (dconNode != null)
                    {
                        node.AppendChild(dconNode);
                        node = dconNode;
                        bRC = true;
                    }
                }
            }
            else
            {
                bRC = true;
            }
            return bRC;
        }

        internal static bool getNode(string settingTag, XmlDocument dom, out XmlNode node)
        {
            bool bRC = false;
            node = null;
            if (!StringUtil.bIsStringValid(settingTag) || dom == null)
            {
                return bRC;
            }
            string xPath;
            xPath = "*/" + "ToolsSettings" + "/" + settingTag;
            node = dom.SelectSingleNode(xPath);
            if (node != null)
            {
                bRC = true;
            }
            return bRC;
        }
	}  // XmlUtil class
} // namespace
