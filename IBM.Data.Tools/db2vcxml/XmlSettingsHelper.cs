/*
 * Stores and reads tool settings in XML cache documents whose root is the DATACONNECTIONS element.
 * Shared settings sit under DATACONNECTIONS/ToolsSettings, and per-connection ones under the
 * DATACONNECTION child whose DBCONNNAME attribute equals the connection name. Paths are built from
 * CacheElem member names, so an enum member's name is also the element or attribute name in the
 * XML. BuildSettingsDocument turns a settings template into a localized default document through
 * TryLoadNlsString, and CopySettingValues then carries saved val attributes into that fresh
 * default. The set methods look a setting up first and create the missing ToolsSettings and
 * setting elements only when the lookup fails.
 */
using System;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// A stateless set of static helpers. Most of them report success as a bool, return results
    /// through out or ref parameters, and turn caught exceptions into a false or null result.
    /// </summary>
    public class XmlSettingsHelper
    {
        /// <summary>
        /// Nothing to initialize, since the class has no fields.
        /// </summary>
        public XmlSettingsHelper()
        {
        }

        /// <summary>
        /// Finds the refresh time stamp attribute of the document root of a XML document.
        /// </summary>
        /// <param name="xml">XML document text.</param>
        /// <param name="DefaultTimeout">Value of the refresh time stamp attribute.</param>
        /// <returns></returns>
        public static bool TryGetCacheTimeStamp
            (
            string xml,
            out string DefaultTimeout
            )
        {
            // Stays false for empty or unparsable text, for a root without the attribute, or for
            // an attribute whose value is empty.
            bool isFound = false;

            DefaultTimeout = null;

            try
            {
                XmlDocument xmlDocument = null;

                if (StringUtils.HasText(xml))
                {
                    if (TryParseXml(xml, out xmlDocument))
                    {
                        if (xmlDocument.DocumentElement != null)
                        {
                            if (xmlDocument.DocumentElement.Attributes != null)
                            {
                                foreach (XmlAttribute xmlAttribute in xmlDocument.DocumentElement.Attributes)
                                {
                                    // Compares the raw attribute name, case-sensitively, with the
                                    // enum member name refreshTimeStamp; a root such as
                                    // <NewDataSet refreshTimeStamp="x"> yields "x".
                                    if (string.Compare(xmlAttribute.Name, CacheElem.refreshTimeStamp.ToString()) == 0)
                                    {
                                        if (StringUtils.HasText(xmlAttribute.Value))
                                        {
                                            DefaultTimeout = xmlAttribute.Value;

                                            isFound = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                isFound = false;
            }

            return isFound;
        }

        /// <summary>
        /// Loads a string based XML document into an XmlDocument and selects that XML node
        /// specified by the path parameter.
        /// </summary>
        /// <param name="xml">Valid XML document</param>
        /// <param name="path">Valid XPath expression.</param>
        /// <returns></returns>
        public static string GetInnerTextFromXml(
            string xml,
            string path)
        {
            string nodeText = null;

            // Null or empty xml or path returns null without parsing anything.
            if (xml != null)
                if (xml.Length > 0)
                    if (path != null)
                        if (path.Length > 0)
                        {
                            XmlDocument xmlDocument = new XmlDocument();

                            // This method has no try block, unlike TryParseXml, so malformed xml
                            // makes LoadXml throw to the caller.
                            xmlDocument.LoadXml(xml);

                            // The path is evaluated relative to the root element, not the
                            // document, so it must not repeat the root's name; InnerText joins the
                            // text of all descendants of the first match.
                            if (xmlDocument.DocumentElement.SelectSingleNode(path) is XmlNode)
                            {
                                XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode(path);

                                nodeText = xmlNode.InnerText;
                            }
                        }

            return nodeText;
        }

        /// <summary>
        /// Selects a XML node.
        /// </summary>
        /// <param name="xmlDocument">Valid XML document.</param>
        /// <param name="path">Valid XPath expression.</param>
        /// <returns></returns>
        public static string GetSingleNodeText(
            XmlDocument xmlDocument,
            string path)
        {
            string nodeText = null;

            // Same lookup as GetInnerTextFromXml, but on an already loaded document and still
            // relative to its root element; a null document or an empty path gives null.
            if (xmlDocument != null)
                if (path != null)
                    if (path.Length > 0)
                        if (xmlDocument.DocumentElement.SelectSingleNode(path) is XmlNode)
                        {
                            XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode(path);

                            nodeText = xmlNode.InnerText;
                        }

            return nodeText;
        }

        /// <summary>
        /// Returns the outer XML of the parent of the first node found.
        /// </summary>
        /// <param name="XmlDocument">Valid XML document.</param>
        /// <param name="path">Valid XPath expression.</param>
        /// <returns></returns>
        public static string GetOuterXmlOfFirstNode(
            XmlDocument XmlDocument,
            string path)
        {
            // Here the path is evaluated from the document node, so it starts with the root name;
            // when the first match is the root itself, its parent is the document and the whole
            // document's XML is returned.
            XmlNodeList xmlNodeList = XmlDocument.SelectNodes(path);

            if (xmlNodeList != null)
                if (xmlNodeList.Count > 0)
                    return (xmlNodeList[0].ParentNode.OuterXml);

            return null;
        }

        /// <summary>
        /// Finds an Xml node and returns its inner text.
        /// </summary>
        /// <param name="XmlDocument">Valid XML document.</param>
        /// <param name="path">Valid XPath expression.</param>
        /// <returns></returns>
        public static string ReadNodeText(
            XmlDocument XmlDocument,
            string path)
        {
            // Evaluated from the document node; only the first match is read, and null means no
            // match rather than empty text.
            XmlNode xmlNode = XmlDocument.SelectSingleNode(path);

            if (xmlNode != null)
                return xmlNode.InnerText;

            return null;
        }

        /// <summary>
        /// Selects a Xml node set.
        /// </summary>
        /// <param name="xmlDocument">Valid XML document.</param>
        /// <param name="path">Valid XPath expression.</param>
        /// <returns></returns>
        public static XmlNodeList SelectNodeList(XmlDocument xmlDocument, string path)
        {
            return xmlDocument.SelectNodes(path);
        }

        /// <summary>
        /// Finds the value for a specified attribute of the document root of a XML document.
        /// </summary>
        /// <param name="xml">Valid XML document.</param>
        /// <param name="attribute">Name of the attribute.</param>
        /// <returns></returns>
        public static string GetAttributeValueFromXml(
            string xml,
            string attribute)
        {
            // Every exception, malformed xml included, is swallowed and gives null, the same
            // result as a missing attribute or empty input.
            string value = null;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();

                if (xml != null)
                {
                    if (xml.Length > 0)
                    {
                        if (attribute != null)
                        {
                            if (attribute.Length > 0)
                            {
                                xmlDocument.LoadXml(xml);

                                XmlAttributeCollection xmlAttributeCollection = xmlDocument.DocumentElement.Attributes;

                                foreach (XmlAttribute xmlAttribute in xmlAttributeCollection)
                                {
                                    // Exact, case-sensitive name match; the loop stops at the
                                    // first hit.
                                    if (xmlAttribute.Name.Equals(attribute))
                                    {
                                        value = xmlAttribute.Value;

                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return value;
        }

        /// <summary>
        /// Builds a settings document whose element names and attribute values
        /// are resolved from the settings template.
        /// </summary>
        /// <param name="xmlDocument">Settings template.</param>
        /// <param name="settingsDocument">Built settings document.</param>
        /// <returns></returns>
        public static bool BuildSettingsDocument(
                XmlDocument xmlDocument,
                out XmlDocument settingsDocument)
        {
            bool isOk = false;

            // The result document is created before anything else and is filled in place; nothing
            // from the template is copied except the root and the names and values resolved below.
            settingsDocument = new XmlDocument();

            // The declaration's encoding comes from _CNLS.getXmlEncoding(); a null or empty result
            // falls back to ISO-8859-1.
            string encoding = _CNLS.getXmlEncoding();

            if (encoding == null || encoding.Length == 0)
            {
                encoding = "ISO-8859-1";
            }

            // Passing an empty standalone string leaves the standalone attribute out of the
            // declaration.
            XmlDeclaration xmlDeclaration = settingsDocument.CreateXmlDeclaration(
                "1.0",
                encoding,
                "");

            if (xmlDeclaration != null)
            {
                settingsDocument.AppendChild(xmlDeclaration);
            }

            // A shallow import copies the template root with its attributes but without its
            // children, so the groups below are rebuilt one by one instead of being copied.
            XmlNode node = settingsDocument.ImportNode(xmlDocument.DocumentElement, false);

            if (node != null)
            {
                settingsDocument.AppendChild(node);
            }

            if (xmlDocument != null)
            {
                // The template is read two levels deep: group elements under the root, then
                // setting elements under each group.
                XmlNode childNode = xmlDocument.DocumentElement.FirstChild;
                // groupElement is declared outside the loop, so it keeps the previous group's
                // element until the current group's node attribute is read.
                XmlElement groupElement = null;
                string data = null;

                while (childNode != null)
                {
                    // Attributes are handled in document order, and each handler uses the most
                    // recently built element, so a group's node attribute has to come before its
                    // description and name for them to land on the new element.
                    foreach (XmlAttribute attribute in childNode.Attributes)
                    {
                        // node gives the element name after NLS lookup; for example NLS:SomeKey
                        // becomes the localized text, which must be a valid XML name or
                        // CreateElement throws out of this method.
                        if (attribute.Name.Equals(UserSettings.node.ToString()))
                        {
                            if (TryLoadNlsString(attribute.Value, out data))
                            {
                                groupElement = settingsDocument.CreateElement(data);

                                if (groupElement != null)
                                {
                                    node.AppendChild(groupElement);
                                }
                            }
                        }

                        // description and name are copied as attributes of the same name with
                        // their values NLS-resolved; a failed lookup drops only that attribute.
                        if (attribute.Name.Equals(UserSettings.description.ToString()))
                        {
                            if (groupElement != null)
                            {
                                if (TryLoadNlsString(attribute.Value, out data))
                                {
                                    XmlAttribute attri = settingsDocument.CreateAttribute(attribute.Name);

                                    attri.Value = data;

                                    groupElement.Attributes.Append(attri);
                                }
                            }
                        }

                        if (attribute.Name.Equals(UserSettings.name.ToString()))
                        {
                            if (groupElement != null)
                            {
                                if (TryLoadNlsString(attribute.Value, out data))
                                {
                                    XmlAttribute attri = settingsDocument.CreateAttribute(attribute.Name);

                                    attri.Value = data;

                                    groupElement.Attributes.Append(attri);
                                }
                            }
                        }
                    }

                    // settingElement is declared once per group, so the first setting of a group
                    // cannot reuse an element left over from the previous group.
                    XmlNode settingNode = childNode.FirstChild;
                    XmlElement settingElement = null;

                    while (settingNode != null)
                    {
                        foreach (XmlAttribute attribute in settingNode.Attributes)
                        {
                            if (attribute.Name.Equals(UserSettings.node.ToString()))
                            {
                                if (TryLoadNlsString(attribute.Value, out data))
                                {
                                    // A setting element is attached only when a group element
                                    // exists; otherwise it is built and given its attributes but
                                    // stays outside the document.
                                    settingElement = settingsDocument.CreateElement(data);

                                    if (settingElement != null)
                                    {
                                        if (groupElement != null)
                                        {
                                            groupElement.AppendChild(settingElement);
                                        }
                                    }
                                }
                            }

                            if (attribute.Name.Equals(UserSettings.description.ToString()))
                            {
                                if (settingElement != null)
                                {
                                    if (TryLoadNlsString(attribute.Value, out data))
                                    {
                                        XmlAttribute attri = settingsDocument.CreateAttribute(attribute.Name);

                                        attri.Value = data;

                                        settingElement.Attributes.Append(attri);
                                    }
                                }
                            }

                            // val holds the setting's default value and is the attribute that
                            // CopySettingValues later overwrites with saved values.
                            if (attribute.Name.Equals(UserSettings.val.ToString()))
                            {
                                if (settingElement != null)
                                {
                                    if (TryLoadNlsString(attribute.Value, out data))
                                    {
                                        XmlAttribute attri = settingsDocument.CreateAttribute(attribute.Name);

                                        attri.Value = data;

                                        settingElement.Attributes.Append(attri);
                                    }
                                }
                            }

                            // type, name and description together form the key that
                            // CopySettingValues uses to match a setting between two documents.
                            if (attribute.Name.Equals(UserSettings.type.ToString()))
                            {
                                if (settingElement != null)
                                {
                                    if (TryLoadNlsString(attribute.Value, out data))
                                    {
                                        XmlAttribute attri = settingsDocument.CreateAttribute(attribute.Name);

                                        attri.Value = data;

                                        settingElement.Attributes.Append(attri);
                                    }
                                }
                            }

                            if (attribute.Name.Equals(UserSettings.name.ToString()))
                            {
                                if (settingElement != null)
                                {
                                    if (TryLoadNlsString(attribute.Value, out data))
                                    {
                                        XmlAttribute attri = settingsDocument.CreateAttribute(attribute.Name);

                                        attri.Value = data;

                                        settingElement.Attributes.Append(attri);
                                    }
                                }
                            }
                        }

                        settingNode = settingNode.NextSibling;
                    }

                    childNode = childNode.NextSibling;
                }

                // Reaching this point returns true even for a template with no groups; exceptions
                // from CreateElement or from attribute access are not caught and propagate.
                isOk = true;
            }

            return isOk;
        }

        /// <summary>
        /// Resolves a value; values starting with "NLS:" are loaded as localized strings.
        /// </summary>
        /// <param name="Value">Value or NLS key.</param>
        /// <param name="Data">Resolved value.</param>
        /// <returns></returns>
        public static bool TryLoadNlsString(
            string Value,
            out string Data)
        {
            bool isOk = false;
            Data = null;

            try
            {
                string prefix = "NLS:";

                // A null Value returns false with Data null; any other value returns true, with
                // Data equal to the value itself unless it carries the NLS: prefix.
                if (Value != null)
                {
                    Data = Value;

                    // Example: NLS:Key1 gives the key Key1 and Data from CNLS.loadString with
                    // Key1, while the bare text NLS: leaves an empty key, so Data stays NLS:.
                    if (Value.StartsWith(prefix) == true)
                    {
                        string key = Value.Substring(prefix.Length);

                        if (key != null)
                        {
                            if (key.Length > 0)
                            {
                                // If loadString throws, Data keeps the raw Value but the method
                                // returns false, so BuildSettingsDocument skips that element or
                                // attribute.
                                Data = CNLS.loadString(key);
                            }
                        }
                    }

                    isOk = true;
                }
            }
            catch
            {
                isOk = false;
            }
            return isOk;
        }

        public static bool ValidateDocument(
                ref XmlDocument xmlDocument
                )
        {
            return true;
        }

        /// <summary>
        /// Finds the non-empty value of a named attribute of a Xml node.
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool TryGetAttributeValue(
            XmlNode xmlNode,
            string name,
            out string value)
        {
            // Returns true only for a non-empty value; an attribute that is present but empty
            // leaves value as the empty string and returns false.
            bool isFound = false;
            value = null;

            if (xmlNode != null)
            {
                if (name != null)
                {
                    if (name.Length > 0)
                    {
                        // The scan has no break, but XML allows each attribute name once per
                        // element, so at most one attribute matches.
                        foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
                        {
                            if (xmlAttribute.Name != null)
                            {
                                if (xmlAttribute.Name.Length > 0)
                                {
                                    // string.Compare here is case-sensitive, so Name and name
                                    // count as different attributes.
                                    if (string.Compare(xmlAttribute.Name, name) == 0)
                                    {
                                        value = xmlAttribute.Value;

                                        if (value != null)
                                        {
                                            if (value.Length > 0)
                                            {
                                                isFound = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return isFound;
        }

        public static bool TryParseXml(
            string xml,
            out XmlDocument xmlDocument)
        {
            bool isOk = false;
            // A new document is always handed out, even on failure, so callers must check the
            // return value rather than test for null.
            xmlDocument = new XmlDocument();

            if (xml != null)
            {
                if (xml.Length > 0)
                {
                    // Parse errors are caught and reported as false; null or empty xml never
                    // reaches LoadXml.
                    try
                    {
                        xmlDocument.LoadXml(xml);

                        isOk = true;
                    }
                    catch
                    {
                        isOk = false;
                    }
                }
            }

            return isOk;
        }

        public static bool TryEscapeXml(ref string text)
        {
            bool isOk = false;

            try
            {
                // Text rejected by StringUtils.HasText is left unchanged and reported as false.
                if (!StringUtils.HasText(text))
                {
                    return isOk;
                }

                StringBuilder stringBuilder = new StringBuilder(text);

                // Each pair of spaces becomes a space plus &nbsp;, replaced left to right without
                // overlap, so three spaces turn into a space, &nbsp; and a space.
                stringBuilder.Replace("  ", " &nbsp;");
                // The remaining replacements map each markup character to its entity; for example
                // x>'y' becomes x&gt;&apos;y&apos;.
                stringBuilder.Replace("<", "&lt;");
                stringBuilder.Replace(">", "&gt;");
                stringBuilder.Replace("\"", "&quot;");
                stringBuilder.Replace("'", "&apos;");

                text = stringBuilder.ToString();

                isOk = true;
            }
            catch
            {
                isOk = false;
            }

            return isOk;
        }

        /// <summary>
        /// Returns the quote character to delimit a value in an XPath expression.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="quote"></param>
        /// <returns></returns>
        public static bool TryGetQuoteChar(
            string value,
            out string quote)
        {
            bool isOk = false;
            // Double quote is the default; a value containing one switches to an apostrophe, so
            // My"Db is delimited as 'My"Db'.
            quote = "\"";

            try
            {
                if (StringUtils.HasText(value))
                {
                    if (value.IndexOf("\"") >= 0)
                    {
                        quote = "'";
                    }
                }

                // Returns true for any input, empty included, which keeps the double-quote
                // default.
                isOk = true;
            }
            catch
            {
                isOk = false;
            }

            return isOk;
        }

        /// <summary>
        /// Copies the setting values of a Settings Xml document into the matching settings of another one.
        /// </summary>
        /// <param name="sourceDocument"></param>
        /// <param name="targetDocument"></param>
        /// <returns></returns>
        public static bool CopySettingValues(
            XmlDocument sourceDocument,
            XmlDocument targetDocument)
        {
            bool isOk = false;

            try
            {
                // A missing document or root element returns false before anything is changed.
                if (sourceDocument == null || sourceDocument.DocumentElement == null)
                {
                    return isOk;
                }

                if (targetDocument == null || targetDocument.DocumentElement == null)
                {
                    return isOk;
                }

                // Walks the same two levels that BuildSettingsDocument produces: groups under the
                // root, settings under each group.
                XmlNode groupNode = sourceDocument.DocumentElement.FirstChild;

                while (groupNode != null)
                {
                    XmlNode settingNode = groupNode.FirstChild;

                    while (settingNode != null)
                    {
                        // Only settings that carry a val attribute are copied; the others are
                        // skipped.
                        XmlAttribute sourceValue = settingNode.Attributes[UserSettings.val.ToString()];

                        if (sourceValue != null)
                        {
                            if (sourceValue.Value != null)
                            {
                                // Builds a path relative to the target root from the group name,
                                // the setting name and the description, name and type attributes,
                                // such as Editor/Font[@description="Size" and @name="FontSize" and
                                // @type="int"]; a setting that lacks one of those attributes
                                // throws, which ends the copy with false and keeps the values
                                // already copied.
                                string _path = groupNode.Name + "/" + settingNode.Name +
                                    "[@" + UserSettings.description.ToString() + "=\"" +
                                    settingNode.Attributes[UserSettings.description.ToString()].Value +
                                    "\" and @" + UserSettings.name.ToString() + "=\"" +
                                    settingNode.Attributes[UserSettings.name.ToString()].Value +
                                    "\" and @" + UserSettings.type.ToString() + "=\"" +
                                    settingNode.Attributes[UserSettings.type.ToString()].Value +
                                    "\"]";

                                XmlNode targetNode = targetDocument.DocumentElement.SelectSingleNode(_path);

                                // Settings with no counterpart in the target, or whose counterpart
                                // has no val, are skipped; the target's structure never changes
                                // and only existing values are overwritten.
                                if (targetNode != null)
                                {
                                    XmlAttribute targetValue = targetNode.Attributes[UserSettings.val.ToString()];

                                    if (targetValue != null)
                                    {
                                        targetValue.Value = sourceValue.Value;
                                    }
                                }
                            }
                        }

                        settingNode = settingNode.NextSibling;
                    }

                    groupNode = groupNode.NextSibling;
                }

                // True means the walk finished, not that any value was actually copied.
                isOk = true;
            }
            catch
            {
                isOk = false;
            }

            return isOk;
        }

        public static bool TryGetNodeValue(
            string path,
            XmlDocument xmlDocument,
            out string text)
        {
            bool isFound = false;
            text = null;

            try
            {
                // Needs a non-empty path and a document, then looks under
                // DATACONNECTIONS/ToolsSettings through FindToolsSettings.
                if (StringUtils.HasText(path))
                {
                    if (xmlDocument != null)
                    {
                        XmlNode xmlNode = null;

                        #region
                        if (FindToolsSettings(path, xmlDocument, out xmlNode))
                        {
                            // text receives the inner text even when it is empty, but only
                            // non-empty text counts as found.
                            text = xmlNode.InnerText;

                            if (StringUtils.HasText(text))
                            {
                                isFound = true;
                            }
                        }
                        #endregion
                    }
                }
            }
            catch
            {
                isFound = false;
            }
            return isFound;
        }

        /// <summary>
        /// Finds the setting of a data connection and returns its inner text.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="id"></param>
        /// <param name="xmlDocument"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static bool TryGetSettingValue(
            string path,
            string id,
            XmlDocument xmlDocument,
            out string text)
        {
            bool isFound = false;
            text = null;

            try
            {
                XmlNode xmlNode = null;

                #region
                // FindDataConnectionSetting checks path, id and document itself, so there are no
                // guards here; the result follows the same non-empty text rule as TryGetNodeValue.
                if (FindDataConnectionSetting(path, id, xmlDocument, out xmlNode))
                {
                    text = xmlNode.InnerText;

                    if (StringUtils.HasText(text))
                    {
                        isFound = true;
                    }
                }
                #endregion
            }
            catch
            {
                isFound = false;
            }
            return isFound;
        }

        public static bool TrySetNodeText(
            string path,
            string data,
            ref XmlDocument xmlDocument)
        {
            bool isSaved = false;

            // Data rejected by StringUtils.HasText is never written, so this method cannot clear a
            // setting.
            if (StringUtils.HasText(data))
            {
                try
                {
                    XmlNode xmlNode = null;

                    if (GetOrCreateToolsSettings(path, xmlDocument, out xmlNode))
                    {
                        // Assigning InnerText replaces every existing child of the setting with a
                        // single text node.
                        xmlNode.InnerText = data;

                        isSaved = true;
                    }
                }
                catch
                {
                    isSaved = false;
                }
            }

            return isSaved;
        }

        /// <summary>
        /// Stores a setting value for a data connection, creating the setting node if needed.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="id"></param>
        /// <param name="data"></param>
        /// <param name="xmlDocument"></param>
        /// <returns></returns>
        public static bool TrySetSettingValue(
            string path,
            string id,
            string data,
            ref XmlDocument xmlDocument)
        {
            bool isSaved = false;

            if (StringUtils.HasText(data))
            {
                try
                {
                    XmlNode xmlNode = null;

                    // A missing connection element makes the lookup fail, so nothing is created
                    // and false is returned; exceptions, such as one from an invalid element name,
                    // are caught below.
                    if (GetOrCreateDataConnectionNode(path, id, xmlDocument, out xmlNode))
                    {
                        xmlNode.InnerText = data;

                        isSaved = true;
                    }
                }
                catch
                {
                    isSaved = false;
                }
            }

            return isSaved;
        }

        /// <summary>
        /// data is the connection name matched against DBCONNNAME. An existing setting is returned
        /// as it is; otherwise the connection's ToolsSettings element is found or created, and a
        /// new element named path is appended to it and returned.
        /// </summary>
        internal static bool GetOrCreateDataConnectionNode(
            string path,
            string data,
            XmlDocument xmlDocument,
            out XmlNode xmlNode)
        {
            bool isSaved = false;
            xmlNode = null;

            if (FindDataConnectionSetting(path, data, xmlDocument, out xmlNode))
            {
                isSaved = true;
            }
            else
            {
                #region
                string quote = "\"";

                // The quote is chosen so that the connection name fits inside the XPath string
                // literal.
                TryGetQuoteChar(data, out quote);

                string _path;

                // With data MyDb this selects
                // DATACONNECTIONS/DATACONNECTION[@DBCONNNAME="MyDb"]/ToolsSettings, evaluated from
                // the document node, so the root must be DATACONNECTIONS.
                _path = CacheElem.DATACONNECTION.ToString() + "S/" + CacheElem.DATACONNECTION.ToString() +
                    "[@DBCONNNAME=" +
                    quote +
                    data +
                    quote +
                    "]/ToolsSettings";

                xmlNode = xmlDocument.SelectSingleNode(_path);

                if (xmlNode == null)
                {
                    // The ToolsSettings element is created before the connection is looked up;
                    // when no connection matches, it stays detached, xmlNode stays null and the
                    // method returns false.
                    XmlNode toolsSettings = xmlDocument.CreateElement("ToolsSettings");

                    if (toolsSettings != null)
                    {
                        _path = CacheElem.DATACONNECTION.ToString() + "S/" + CacheElem.DATACONNECTION.ToString() +
                            "[@DBCONNNAME=" +
                            quote +
                            data +
                            quote +
                            "]";

                        XmlNode dataConnection = xmlDocument.SelectSingleNode(_path);

                        if (dataConnection != null)
                        {
                            dataConnection.AppendChild(toolsSettings);

                            xmlNode = toolsSettings;
                        }
                    }
                }

                // path is used here as an element name, while the find step uses it as an XPath
                // step, so only a plain name round-trips; a path such as A/B makes CreateElement
                // throw.
                if (xmlNode != null)
                {
                    XmlNode xmlNEW = xmlDocument.CreateElement(path);

                    if (xmlNEW != null)
                    {
                        xmlNode.AppendChild(xmlNEW);

                        xmlNode = xmlNEW;

                        isSaved = true;
                    }
                }
                #endregion
            }

            return isSaved;
        }

        /// <summary>
        /// Succeeds only when path, connection name and document are all given and the full path
        /// matches a node.
        /// </summary>
        internal static bool FindDataConnectionSetting(
            string path,
            string data,
            XmlDocument xmlDocument,
            out XmlNode xmlNode)
        {
            bool isFound = false;
            xmlNode = null;

            if (StringUtils.HasText(path))
            {
                if (StringUtils.HasText(data))
                {
                    if (xmlDocument != null)
                    {
                        string quote = "\"";

                        TryGetQuoteChar(data, out quote);

                        string _path;

                        // For example, path Timeout and data MyDb give
                        // DATACONNECTIONS/DATACONNECTION[@DBCONNNAME="MyDb"]/ToolsSettings/Timeout.
                        _path = CacheElem.DATACONNECTION.ToString() + "S/" + CacheElem.DATACONNECTION.ToString() +
                            "[@DBCONNNAME=" +
                            quote +
                            data +
                            quote +
                            "]/ToolsSettings/" + path;

                        xmlNode = xmlDocument.SelectSingleNode(_path);

                        if (xmlNode != null)
                        {
                            isFound = true;
                        }
                    }
                }
            }

            return isFound;
        }

        /// <summary>
        /// Follows the same find-or-create steps as GetOrCreateDataConnectionNode, but for the
        /// shared ToolsSettings element directly under the root.
        /// </summary>
        internal static bool GetOrCreateToolsSettings(
            string path,
            XmlDocument xmlDocument,
            out XmlNode xmlNode)
        {
            bool isSaved = false;
            xmlNode = null;

            #region
            if (FindToolsSettings(path, xmlDocument, out xmlNode))
            {
                isSaved = true;
            }
            else
            {
                #region
                string _path;

                // Evaluated from the document node, so it matches only when the root is
                // DATACONNECTIONS.
                _path = CacheElem.DATACONNECTION.ToString() + "S/ToolsSettings";

                xmlNode = xmlDocument.SelectSingleNode(_path);

                if (xmlNode == null)
                {
                    XmlNode toolsSettings = xmlDocument.CreateElement("ToolsSettings");

                    if (toolsSettings != null)
                    {
                        // The new ToolsSettings is appended to the root element, which is where
                        // the path above looks when the root is DATACONNECTIONS.
                        xmlDocument.DocumentElement.AppendChild(toolsSettings);

                        xmlNode = toolsSettings;
                    }
                }

                if (xmlNode != null)
                {
                    // As in the per-connection variant, path must be a valid element name for the
                    // new setting to be created.
                    XmlNode xmlNEW = xmlDocument.CreateElement(path);

                    if (xmlNEW != null)
                    {
                        xmlNode.AppendChild(xmlNEW);

                        xmlNode = xmlNEW;

                        isSaved = true;
                    }
                }
                #endregion
            }
            #endregion

            return isSaved;
        }

        /// <summary>
        /// Finds the Xml Node of a setting below the ToolsSettings node.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="xmlDocument"></param>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        internal static bool FindToolsSettings(
            string path,
            XmlDocument xmlDocument,
            out XmlNode xmlNode)
        {
            bool isFound = false;
            xmlNode = null;

            if (StringUtils.HasText(path))
            {
                if (xmlDocument != null)
                {
                    string _path;

                    // For example, path Theme gives DATACONNECTIONS/ToolsSettings/Theme.
                    _path = CacheElem.DATACONNECTION.ToString() + "S/ToolsSettings/" + path;

                    xmlNode = xmlDocument.SelectSingleNode(_path);

                    if (xmlNode != null)
                    {
                        isFound = true;
                    }
                }
            }

            return isFound;
        }
    }

    #region Code Gen Elements

    public enum CodeGenElem
    {
        DB2_OBJECTS,
        DB2_OBJECT,
        OBJECT_CLASS,
        DRAGGED_COLUMNS,
        DRAGGED_COLUMN,
    }
    #endregion

    #region DbObjectType

    /// <summary>
    /// NONE is listed first and so has the value 0, the default of an unset field of this type.
    /// </summary>
    public enum DbObjectType
    {
        NONE,
        TABLE,
        VIEW,
        SP,
        UDF,
        COLUMN,
    }
    #endregion

    public enum DB2Utils
    {
        db2look,
        // Names the callers use as keys beside the ones above.
        DB2,
        DB2Z
    }

    #region InstanceTypes

    /// <summary>
    /// Member names match the SERVERS and DATABASES members of CacheElem, so ToString gives the
    /// same text for either enum.
    /// </summary>
    public enum InstanceTypes
    {
        SERVERS,
        DATABASES
    }
    #endregion

    #region DbPlatformName

    /// <summary>
    /// NONE, listed first, is 0 and serves as the unset value.
    /// </summary>
    public enum DbPlatformName
    {
        NONE,
        UW,
        OS390,
        AS400,
        AIX,
        LINUX,
        SOLARIS,
        LUW,
        IDS,
        // Names the callers use beside the ones above.
        DB2_DBPLAT_UX,
        DB2_DBPLAT_VM,
        VE,
        DB2IDAA
    }
    #endregion

    #region DbPlatformVersion

    /// <summary>
    /// Values equal the major version number, so an integer 8 casts directly to DB_VERSION_8 and 0
    /// maps to NONE.
    /// </summary>
    public enum DbPlatformVersion
    {
        NONE = 0,
        DB_VERSION_5 = 5,
        DB_VERSION_6 = 6,
        DB_VERSION_7 = 7,
        DB_VERSION_8 = 8,
        DB_VERSION_9 = 9,
    }
    #endregion

    #region FilterMode

    /// <summary>
    /// NONE is 0, the value of an unset field, and is distinct from the AND and OR modes.
    /// </summary>
    public enum FilterMode
    {
        NONE,
        AND,
        OR,
    }
    #endregion

    #region FilterType

    public enum FilterType
    {
        NONE,
        NAME,
        SCHEMA,
        LANGUAGE,
    }

    public enum CacheLocation
    {
        APPDATA,
        USERPROFILE,
        SystemDrive,
        USERNAME,
    }

    #endregion
}
