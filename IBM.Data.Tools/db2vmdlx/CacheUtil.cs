/*
 * Keeps an XML cache of database connections and the server objects fetched for them, held in a
 * static XmlDocument that every CacheUtil instance and the static helpers share. InitializeDom
 * must run first: it rebuilds or loads the user options, then loads the cache file and restores
 * its passwords from a separate encrypted file, or creates an empty template. setConn or
 * setInstanceConn then picks the connection whose XPath the object lookups extend, and
 * ProcessResult merges finished task results into the document, writing routine source and DDL to
 * files under a server_files folder beside the cache. saveToFileSystem writes the document back
 * with the passwords split out, and the match-list methods pass parsed identifiers to
 * DotBracketUtil, which InitializeDom points at the same document.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;
using System.Data;
using IBM.Data.Tools.db2vutlx;
using static IBM.Data.DB2.DB2Enumerator;

namespace IBM.Data.Tools.db2vmdlx
{
    /// <summary>
    /// The selected connection's XPath, name and source folder are per instance, but domInstance
    /// and backup_domInstance are static. Selecting a connection on one instance therefore leaves
    /// another instance's connXPath alone, while replacing the document affects every instance at
    /// once.
    /// </summary>
    public class CacheUtil
    {
        /// <summary>
        /// commonXpath is set in the constructor. connXPath stays null until setConn or
        /// setInstanceConn finds a connection, so every lookup that prefixes it expects one of
        /// those to have run first. InitializeDom fills cacheLocation once, and the connection
        /// setters fill routineSourceLocation.
        /// </summary>
        private String commonXpath, connXPath, cacheLocation, routineSourceLocation;
        private String connName;
        /// <summary>
        /// Shared by all instances and by the static server and database methods. InitializeDom,
        /// setInstanceConn and setAllConnections replace it. Only InitializeDom also hands the new
        /// document to DotBracketUtil.
        /// </summary>
        public static XmlDocument domInstance;
        /// <summary>
        /// Only read here, by saveBackupToFileSystem; no method in this class assigns it.
        /// </summary>
        public static XmlDocument backup_domInstance;
        internal XmlDocument sysCacheInstance;
        
        /// <summary>
        /// One tracer shared by all calls of ProcessResult, which brackets its work with enter and
        /// exit records.
        /// </summary>
        static CTrace traceMethodProcessResults = new CTrace();
        public CacheUtil()
        {

            // With the enum name DATACONNECTION this gives the relative path
            // DATACONNECTIONS/DATACONNECTION. Every connection lookup adds a DBCONNNAME predicate
            // to it. Evaluated on the document node, it selects connection elements under the
            // root.
            commonXpath = CacheElem.DATACONNECTION + "S/" + CacheElem.DATACONNECTION;

            connXPath = null;

            connName = null;
        }

        /// <summary>
        /// Builds the empty cache skeleton in the shared document. The caller must create
        /// domInstance first, as InitializeDom does on a first run.
        /// </summary>
        internal void createCacheTemplate()
        {
            createCacheTemplate(ref CacheUtil.domInstance);
        }

        /// <summary>
        /// Appends an XML declaration and an empty DATACONNECTIONS root to the given document, with
        /// Version, Verbose and Desc attributes. The document must have no root yet, because
        /// XmlDocument rejects a second root element. CloneDom uses this overload so that copies
        /// start with the same root attributes as the live cache.
        /// </summary>
        internal void createCacheTemplate(ref XmlDocument domInstance)
        {
            // The declaration's encoding comes from _CNLS. A null or empty answer falls back to
            // ISO-8859-1, so the declaration always names an encoding.
            String encoding = _CNLS.getXmlEncoding();
            if (encoding == null || encoding.Length == 0)
                encoding = "ISO-8859-1";
            XmlDeclaration xmldecl;
            xmldecl = domInstance.CreateXmlDeclaration("1.0", encoding, "");
            if (xmldecl != null)
            {
                domInstance.AppendChild(xmldecl);
            }
            XmlNode rootNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.DATACONNECTIONS.ToString(), "");

            XmlAttribute attr = domInstance.CreateAttribute(CacheElem.Version.ToString());
            if (attr != null)
            {
                attr.Value = "2";
                rootNode.Attributes.Append(attr);
            }

            attr = domInstance.CreateAttribute(CacheElem.Verbose.ToString());
            if (attr != null)
            {
                attr.Value = "IBM DB2 Development Add-In";
                rootNode.Attributes.Append(attr);
            }

            attr = domInstance.CreateAttribute(CacheElem.Desc.ToString());
            if (attr != null)
            {
                attr.Value = "IBM DB2 User Cache";
                rootNode.Attributes.Append(attr);
            }

            domInstance.AppendChild(rootNode);

        }

        /// <summary>
        /// Makes a new FILTER element in the shared document on every call. Because of that, a
        /// caller can reuse one ref variable without moving a node it already appended elsewhere. A
        /// null filter leaves the element empty; otherwise XmlObjectUtil copies the filter's
        /// settings into it.
        /// </summary>
        private void createFilterNode(Filter filter, ref XmlNode filterNode)
        {
            filterNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.FILTER.ToString(), "");
            if (filter != null)
                XmlObjectUtil.setNodeFromFilter(domInstance, filter, ref filterNode);
        }

        /// <summary>
        /// Appends a new DATACONNECTION element to the cache root. It fills the element with a
        /// connection-level FILTER and with TABLES, VIEWS, SPS and UDFS containers, each holding
        /// its own copy of the given filter. SCHEMAS and TABLESPACES containers get default
        /// filters. For an OS390 connection it also adds an options element whose children hold the
        /// user's stored defaults. The element is already in the document when returned, so
        /// addConnection only has to set its attributes.
        /// </summary>
        private XmlNode createDataConnectionTemplate(Filter filter, ModelConn modelConn)
        {
            XmlNode rootConnNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.DATACONNECTION.ToString(), "");
            // Attached to the root before its children are built; every child below is then added
            // to the live element in place.
            domInstance.DocumentElement.AppendChild(rootConnNode);

            XmlNode filterNode = null;
            // This first FILTER sits directly under the connection. getFilter and setFilter use it
            // for the CONNECTION and SCHEMA types.
            createFilterNode(filter, ref filterNode);
            rootConnNode.AppendChild(filterNode);

            // Each container gets a separate FILTER element. createFilterNode creates a new one on
            // each call, so reusing filterNode does not take the earlier element away from its
            // parent.
            createFilterNode(filter, ref filterNode);
            XmlNode node = domInstance.CreateNode(XmlNodeType.Element, CacheElem.TABLES.ToString(), "");
            node.AppendChild(filterNode);
            rootConnNode.AppendChild(node);

            createFilterNode(filter, ref filterNode);
            node = domInstance.CreateNode(XmlNodeType.Element, CacheElem.VIEWS.ToString(), "");
            node.AppendChild(filterNode);
            rootConnNode.AppendChild(node);

            createFilterNode(filter, ref filterNode);
            node = domInstance.CreateNode(XmlNodeType.Element, CacheElem.SPS.ToString(), "");
            node.AppendChild(filterNode);
            rootConnNode.AppendChild(node);

            createFilterNode(filter, ref filterNode);
            node = domInstance.CreateNode(XmlNodeType.Element, CacheElem.UDFS.ToString(), "");
            node.AppendChild(filterNode);
            rootConnNode.AppendChild(node);

            // Schemas and tablespaces are not narrowed by the caller's filter; each gets a new
            // default Filter instead.
            createFilterNode(new Filter(), ref filterNode);
            node = domInstance.CreateNode(XmlNodeType.Element, "SCHEMAS", "");
            node.AppendChild(filterNode);
            rootConnNode.AppendChild(node);

            createFilterNode(new Filter(), ref filterNode);
            node = domInstance.CreateNode(XmlNodeType.Element, "TABLESPACES", "");
            node.AppendChild(filterNode);
            rootConnNode.AppendChild(node);   

            // Only OS390 connections get the options block. getzOSConnectionInfoString and
            // setzOSConnectionInfoString find nothing for other platforms.
            if (modelConn.PlatformName == DbPlatformName.OS390)
            {
                XmlNode node390 = domInstance.CreateNode(XmlNodeType.Element, Options390.OptionsOs390.ToString(), "");
                if (node390 != null)
                    rootConnNode.AppendChild(node390);

          
                string os390property="";                
                // Each UserSettingsUtil getter returns false when no value is stored. The element
                // is still written then, with empty text, so an OS390 connection gets all eleven
                // option elements whether or not the user set them.
                if (!UserSettingsUtil.get390WLMEnv(out os390property))
                    os390property="";
                
                XmlNode propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.WLMENV.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode); 
                if (!UserSettingsUtil.get390BuildUtility(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.BUILDUTILITY.ToString(), "");
                propnode.InnerText = os390property;
                if (propnode != null)
                    node390.AppendChild(propnode); 
                if (!UserSettingsUtil.get390CollID(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.COLLID.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode); 
                
                if (!UserSettingsUtil.getDefaultExternalSecurity(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.EXTSEC.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode); 

                // Stay-resident is held as a bool. It is stored as its ToString text, True or
                // False, or as empty text when the getter reports no value.
                bool tempProp=false;
                if(!UserSettingsUtil.getDefaultStayResident(out tempProp))
                    os390property="";
                else
                    os390property=tempProp.ToString();                
                
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.STAYRESIDENT.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode); 
                if (!UserSettingsUtil.getDefaultRuntimeOptions(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.RUNOPTS.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode);

                if (!UserSettingsUtil.getDefaultPrecompileOptions(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.PRECOMPILEOPTS.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode); 
                if (!UserSettingsUtil.getDefaultCompileOptions(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.COPTS.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode);

                if (!UserSettingsUtil.getDefaultPrelinkOptions(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.PREOPTS.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode); 
                if (!UserSettingsUtil.getDefaultLinkOptions(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.LOPTS.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode);

                if (!UserSettingsUtil.getDefaultBindOptions(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.BOPTS.ToString(), "");
                propnode.InnerText = os390property;
                if(propnode!=null)
                    node390.AppendChild(propnode); 
                if (!UserSettingsUtil.getDefaultBuildOwner(out os390property))
                    os390property = "";
                propnode = domInstance.CreateNode(XmlNodeType.Element, Options390.BUILDOWNER.ToString(), "");
                propnode.InnerText = os390property;
                if (propnode != null)
                    node390.AppendChild(propnode); 
            }

            return rootConnNode;
        }

        /// <summary>
        /// Prepares the user options and the shared cache document, and returns true when the cache
        /// is ready. The first part rebuilds the user options from the registration file when
        /// userOptions.xml is missing or older, carrying old values over; otherwise it loads the
        /// file. Its failures only lower the result. The second part returns true at once if
        /// cacheLocation is already set. Otherwise it loads the cache file and its encrypted
        /// passwords, or creates the folders and an empty template, and on success gives
        /// DotBracketUtil the document and commonXpath.
        /// </summary>
        internal bool InitializeDom()
        {
            bool bRetVal = false;

            // The document is replaced only while cacheLocation is unset, so the call that loads
            // the cache starts from an empty one; a later call keeps the loaded cache.
            if (cacheLocation == null || cacheLocation.Length == 0)
            {
                domInstance = new XmlDocument();
                // A null XmlResolver stops the document from resolving external DTDs or entities
                // when it loads files later.
                domInstance.XmlResolver = null;
            }
            try
            {
                // The options work runs only when a registration file is found; with none, the
                // current user options are left as they are.
                string currentRegFileName = FileUtil.getDefaultRegFileLocation(true);

                if (currentRegFileName != null && currentRegFileName.Length != 0)
                {
                    try
                    {
                        // The options file lives in the folder given by
                        // getDefaultCacheLocation(false), the same folder that holds passwords.txt
                        // and the backup files.
                        String userSettingsName = FileUtil.getDefaultCacheLocation(false) + "\\userOptions.xml";

                        bool olderVersionExists = false;

                        // olderFileExists reports through its out flag whether the existing file
                        // must be rebuilt; a missing file is rebuilt as well.
                        FileUtil.olderFileExists(userSettingsName, UserSettings.userOptions.ToString(),
                                                 out olderVersionExists);

                        if (!File.Exists(userSettingsName) || olderVersionExists)
                        {

                            XmlDocument oldUserOptions = null;
                            // The old file is read only so that its values can be migrated. If it
                            // cannot be parsed, the empty catch lets the rebuild go on without
                            // those values.
                            if (File.Exists(userSettingsName))
                            {
                                try
                                {
                                    oldUserOptions = new XmlDocument();
                                    oldUserOptions.XmlResolver = null;
                                    oldUserOptions.Load(userSettingsName);
                                }
                                catch
                                {
                                }
                            }

                            XmlDocument regFileDom = new XmlDocument();
                            regFileDom.XmlResolver = null;
                            regFileDom.Load(currentRegFileName);
                            // The template for the options is the userOptions element under
                            // Installation in the registration file.
                            string xpath = "/" + UserSettings.Installation + "/" + UserSettings.userOptions;
                            XmlNode node = regFileDom.SelectSingleNode(xpath);

                            if (node != null)
                            {

                                XmlDocument currentUserSettings = new XmlDocument();
                                if (currentUserSettings != null)
                                {
                                    XmlDocument finalUserSettings = new XmlDocument();
                                    // A deep ImportNode copies the template subtree into the new
                                    // document, because a node can only be appended to the
                                    // document that created it.
                                    XmlNode importNode = currentUserSettings.ImportNode(node, true);

                                    if (importNode != null)
                                    {
                                        currentUserSettings.AppendChild(importNode);

                                        // fixTemplateToInstance turns the template into an
                                        // instance document in finalUserSettings. Only when it
                                        // succeeds are the old values migrated in and the result
                                        // published as UserSettingsAsDom.
                                        if (XmlUtil.fixTemplateToInstance(currentUserSettings, out finalUserSettings))
                                        {
                                            if (oldUserOptions != null)
                                            {
                                                XmlUtil.migrateXmlFile(oldUserOptions, finalUserSettings);
                                            }

                                            // The rebuilt options are only kept in memory here.
                                            // saveToFileSystem later writes UserSettingsAsDom to
                                            // userOptions.xml.
                                            UserSettingsUtil.UserSettingsAsDom = finalUserSettings;
                                            bRetVal = true;
                                        }
                                    }
                                }
                                else
                                    bRetVal = false;
                            }
                            else
                                bRetVal = false;
                        }
                        else
                        {
                            // The file is current here, so it is loaded into the existing
                            // UserSettingsAsDom document and no rebuild takes place.
                            UserSettingsUtil.UserSettingsAsDom.XmlResolver = null;
                            UserSettingsUtil.UserSettingsAsDom.Load(userSettingsName);
                        }
                    }
                    catch (Exception)
                    {
                        // Any options error, including a bad registration file, only sets the
                        // result to false. The cache is still handled below, and that step can
                        // overwrite this result.
                        bRetVal = false;
                    }
                }

                // A set cacheLocation means an earlier call loaded the cache. The document is then
                // kept and true is returned, even if the options step above failed.
                if (cacheLocation != null && cacheLocation.Length != 0)
                    return true;
                // getDefaultCacheLocation(true) yields the cache file path; with false, as used
                // elsewhere, it gives the folder that holds the file.
                cacheLocation = FileUtil.getDefaultCacheLocation(true);
                if (!File.Exists(cacheLocation))
                {
                    // First run: the folder chain is created, then the empty template is built in
                    // the document made at the top of this method.
                    if (createCacheLocation(false))
                    {
                        createCacheTemplate();
                        bRetVal = true;
                    }
                }
                else
                {
                    String currentCacheLocation = cacheLocation;
                    // Load throws on an unreadable file, and the outer catch turns that into
                    // false. cacheLocation is already set at this point, so later calls return
                    // true without trying to load again.
                    domInstance.Load(currentCacheLocation);
                    String passwordsFileName = FileUtil.getDefaultCacheLocation(false) + "\\passwords.txt";
                    String passWordsString = null;
                    // The saved cache holds no passwords; they come from the encrypted
                    // passwords.txt, and setPasswords merges them back into the connection nodes.
                    // The result follows DecryptFromFile, so a failed decryption makes the call
                    // return false even though the cache itself loaded.
                    bRetVal = CryptoHelper.DecryptFromFile(passwordsFileName, out passWordsString);


                    if (bRetVal && passWordsString != null && passWordsString.Length != 0)
                    {
                        bRetVal = XmlObjectUtil.setPasswords(passWordsString, ref domInstance);
                    }
                }
                if (bRetVal)
                {
                    // DotBracketUtil searches this same document for the match-list methods at the
                    // end of the class.
                    DotBracketUtil.commonXpath = commonXpath;
                    DotBracketUtil.domInstance = domInstance;
                }
            }
            catch (Exception)
            {
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Selects the named connection in the shared document. If it matches a node that
        /// XmlObjectUtil can turn into a ModelConn, connXPath and this.connName are set for later
        /// lookups, and routineSourceLocation becomes server_files\&lt;name&gt; in the cache's
        /// folder. When nothing matches, modelConn is null and the previous selection stays.
        /// </summary>
        internal void setConn(String connName, out ModelConn modelConn)
        {
            modelConn = null;

            string quote = "\"";
            // getXPathFixChar picks the quote character for the XPath literal, so a name that
            // holds one kind of quote can be wrapped in the other. The out parameter overwrites
            // the initial value.
            XmlUtil.getXPathFixChar(connName, out  quote);

            // For a connection named SAMPLE this gives
            // DATACONNECTIONS/DATACONNECTION[@DBCONNNAME="SAMPLE"].
            String xPath = commonXpath + "[@DBCONNNAME=" + quote + connName + quote + "]";
            XmlNode node;
            node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                modelConn = XmlObjectUtil.setModelConnFromNode(node);
                if (modelConn != null)
                {
                    connXPath = xPath;
                    this.connName = connName;

                    if (StringUtil.bIsStringValid(cacheLocation))
                    {
                        // The folder is everything before the last backslash of the cache path.
                        // For C:\data\cache.xml and connection SAMPLE the source folder becomes
                        // C:\data\server_files\SAMPLE.
                        String appDataLocation = cacheLocation.Substring(0, cacheLocation.LastIndexOf("\\"));
                        if (StringUtil.bIsStringValid(connName))
                        {
                            // Only the local copy is made file-friendly. this.connName, stored
                            // above, keeps the exact name used in XPath lookups.
                            FileUtil.fixNameToFileFriendly(ref connName);

                            routineSourceLocation = appDataLocation +
                                        "\\server_files\\" +
                                        connName;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the shared document with a new one holding only the named connection, copied
        /// from dom. Later lookups and ProcessResult then work on that isolated copy. If the
        /// connection is absent, the shared document is left as an empty DATACONNECTIONS root and
        /// modelConn is null.
        /// </summary>
        internal void setInstanceConn(XmlDocument dom, String connName, out ModelConn modelConn)
        {
            modelConn = null;

            // This replaces the static document for every instance. The new document has no
            // declaration and no root attributes, unlike the one createCacheTemplate builds.
            domInstance = new XmlDocument();

            XmlNode rootNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.DATACONNECTIONS.ToString(), "");
            domInstance.AppendChild(rootNode);

            string quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);

            String xPath = commonXpath + "[@DBCONNNAME=" + quote + connName + quote + "]";

            XmlNode node = dom.SelectSingleNode(xPath);

            if (node == null)
                return;

            // ImportNode deep-copies the connection so that it can belong to the new document; dom
            // itself is not changed.
            XmlNode importNode = domInstance.ImportNode(node, true);

            if (importNode == null)
                return;

            domInstance.DocumentElement.AppendChild(importNode);

            if (importNode != null)
            {
                modelConn = XmlObjectUtil.setModelConnFromNode(importNode);

                if (modelConn != null)
                {
                    connXPath = xPath;
                    this.connName = connName;
                    FileUtil.fixNameToFileFriendly(ref  connName);

                    // Source files go into "server_files\<connection>" in the folder that holds
                    // the cache file, as in setConn.
                    routineSourceLocation = FileUtil.getDefaultCacheLocation(false) + "\\server_files\\" + connName;
                }
            }
        }

        /// <summary>
        /// Replaces the shared document with a new DATACONNECTIONS root that holds a deep copy of
        /// each child of dom's root element. Only the children are copied, so root attributes such
        /// as Version are not carried over. dom itself stays unchanged.
        /// </summary>
        internal void setAllConnections(XmlDocument dom)
        {
            domInstance = new XmlDocument();

            XmlNode rootNode = domInstance.CreateNode(XmlNodeType.Element, CacheElem.DATACONNECTIONS.ToString(), "");
            domInstance.AppendChild(rootNode);

            foreach (XmlNode connNode in dom.DocumentElement.ChildNodes)
            {
                XmlNode importNode = domInstance.ImportNode(connNode, true);
                domInstance.DocumentElement.AppendChild(importNode);
            }
        }

        /// <summary>
        /// Returns the XML of the selected connection's container for one type; for TABLE that is
        /// connXPath/TABLES, reached through its TABLE children. It returns null when the container
        /// has no object elements, even if it holds a FILTER.
        /// </summary>
        internal String getServerObjects(ObjectType objectType, Filter filter)
        {
            String xPath = connXPath + "/" + objectType.ToString() + "S/" +
                            objectType.ToString();


            XmlNodeList allNodes = domInstance.SelectNodes(xPath);

            // The parent of the first match is the whole container. The result therefore includes
            // every object of the type, plus the container's FILTER and attributes.
            if (allNodes.Count != 0)
                return allNodes[0].ParentNode.OuterXml;
            return null;

        }

        /// <summary>
        /// Only xPath decides the result. The method returns the outer XML of the first node it
        /// matches, or null when the path is empty or matches nothing.
        /// </summary>
        internal String getIndexesAndTriggers(ObjectType objectType, Filter filter, String xPath)
        {
            if (xPath == null || xPath.Length == 0)
                return null;

            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
                return node.OuterXml;

            return null;
        }

        /// <summary>
        /// Finds the object under the selected connection whose schema and name columns equal owner
        /// and uniqueName, and returns its whole XML when it has at least one cached COLUMN. The
        /// platform decides the column names. If modelConn has no platform, it is read from the
        /// connection node and written back into modelConn.
        /// </summary>
        internal String getServerObjectDetails(ObjectType objectType, String owner,
                                                      String uniqueName, ModelConn modelConn)
        {


            String objectSchemaStr;
            String objectNameOrIdColStr;

            // The platform is filled in from the cache so that getObjectColumnForPlatform gets a
            // real platform. With NONE it would leave both column names null.
            if (modelConn.PlatformName == DbPlatformName.NONE)
            {
                XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                String platformNameString = null;
                if (connNode != null)
                {
                    platformNameString = XmlObjectUtil.getPlatformNameFromNode(connNode);
                }

                if (platformNameString != null)
                {
                    modelConn.PlatformName = XmlObjectUtil.getPlatformNameFromString(platformNameString);
                }
            }

            getObjectColumnForPlatform(objectType, modelConn.PlatformName,
                                       out objectSchemaStr, out objectNameOrIdColStr);

            String ownerQuote = "\"";
            String objectQuote = "\"";

            // A value that contains a double quote is wrapped in single quotes instead, because
            // XPath 1.0 string literals have no escape. A value may therefore hold one kind of
            // quote but not both.
            if (owner.IndexOf("\"") >= 0)
                ownerQuote = "'";
            if (uniqueName.IndexOf("\"") >= 0)
                objectQuote = "'";

            // For a TABLE on LUW with owner HR and name EMP this gives
            // connXPath/TABLES/TABLE[TABSCHEMA="HR" and TABNAME="EMP"]/COLUMNS/COLUMN.
            String xPath1 = connXPath + "/" + objectType.ToString() + "S/" + objectType.ToString() +
                   "[" + objectSchemaStr + "=" + ownerQuote + owner + ownerQuote + " and " +
                   objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]" +
                     "/COLUMNS/COLUMN";

            XmlNodeList allNodes = domInstance.SelectNodes(xPath1);
            if (allNodes.Count != 0)
                return allNodes[0].ParentNode.ParentNode.OuterXml;
            return null;
        }

        /// <summary>
        /// Returns the path stored in the routine's FileName attribute. It returns null when the
        /// routine, the attribute or the file on disk is missing. Only the cache is read;
        /// ProcessResult's GET_ROUTINESOURCE case and writeSourceToFile write these files.
        /// </summary>
        internal String getRoutineSource(ObjectType objectType, String owner,
                                        String uniqueName, ModelConn modelConn)
        {
            String routinesourceLoc = null;
            String objectNameOrIdColStr;
            String objectSchemaStr;

            if (modelConn.PlatformName == DbPlatformName.NONE)
            {
                XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                String platformNameString = null;
                if (connNode != null)
                {
                    platformNameString = XmlObjectUtil.getPlatformNameFromNode(connNode);
                }

                if (platformNameString != null)
                {
                    modelConn.PlatformName = XmlObjectUtil.getPlatformNameFromString(platformNameString);
                }
            }

            getObjectColumnForPlatform(objectType, modelConn.PlatformName,
                                                           out objectSchemaStr,
                                                           out objectNameOrIdColStr);

            String ownerQuote = "\"";
            String objectQuote = "\"";

            if (owner.IndexOf("\"") >= 0)
                ownerQuote = "'";
            if (uniqueName.IndexOf("\"") >= 0)
                objectQuote = "'";

            String xPath1 = connXPath + "/" + objectType.ToString() + "S/" + objectType.ToString() +
                "[" + objectSchemaStr + "=" + ownerQuote + owner + ownerQuote + " and " +
                        objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";


            XmlNode node = domInstance.SelectSingleNode(xPath1);
            if (node != null)
            {
                XmlAttribute attr = node.Attributes[CacheElem.FileName.ToString()];

                if (attr != null && StringUtil.bIsStringValid(attr.Value) && File.Exists(attr.Value))
                    routinesourceLoc = attr.Value;
            }

            return routinesourceLoc;

        }

        /// <summary>
        /// Writes the routine text from a result DataSet into a new, uniquely named file under
        /// routineSourceLocation\&lt;TYPE&gt;S and records its path in the routine's FileName
        /// attribute, then returns that path. It returns null when the DataSet is null, the routine
        /// is not cached or no file can be made. Any exception is caught and also gives null,
        /// possibly after the FileName attribute has already been added.
        /// </summary>
        internal String writeSourceToFile(System.Data.DataSet ds, ObjectType objectType,
                                          DbPlatformName platformName, String owner,
                                          String uniqueName, String friendlyName)
        {
            String finalFileName = null;
            try
            {
                // An empty DataSet still produces its root element in GetXml. The source lookup
                // below then finds nothing, and the new file stays empty.
                if (ds != null && StringUtil.bIsStringValid(ds.GetXml()))
                {
                    String objectNameOrIdColStr;
                    String objectSchemaStr;
                    getObjectColumnForPlatform(objectType, platformName,
                                                                  out objectSchemaStr,
                                                                  out objectNameOrIdColStr);

                    String ownerQuote = "\"";
                    String objectQuote = "\"";

                    if (owner.IndexOf("\"") >= 0)
                        ownerQuote = "'";
                    if (uniqueName.IndexOf("\"") >= 0)
                        objectQuote = "'";

                    String xPath1 = connXPath + "/" + objectType.ToString() + "S/" + objectType.ToString() +
                        "[" + objectSchemaStr + "=" + ownerQuote + owner + ownerQuote + " and " +
                        objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";

                    XmlNode node = domInstance.SelectSingleNode(xPath1);
                    if (node == null)
                        return null;
                    XmlAttribute attr = node.Attributes[CacheElem.FileName.ToString()];
                    if (attr == null)
                    {
                        attr = domInstance.CreateAttribute(CacheElem.FileName.ToString());
                        node.Attributes.Append(attr);
                    }
                    // createCacheLocation(true) makes the folder chain down to server_files and,
                    // once a connection is selected, the folder named after this.connName.
                    if (!createCacheLocation(true))
                        return null;

                    String extension = "";
                    // Only SP and UDF get an extension; any other type keeps an empty one.
                    switch (objectType)
                    {
                        case ObjectType.SP:
                            extension = CacheElem.ProcedureSrcExtn.ToString();
                            break;
                        case ObjectType.UDF:
                            extension = CacheElem.FunctionSrcExtn.ToString();
                            break;
                    }

                    FileStream fs = null;

                    // For a procedure this is routineSourceLocation\SPS, and for a function
                    // routineSourceLocation\UDFS.
                    String sourceLocation = routineSourceLocation + "\\" + objectType.ToString() + "S";
                    if (!Directory.Exists(sourceLocation))
                        Directory.CreateDirectory(sourceLocation);

                    // createUniqueFileRoutine opens the stream. When no file could be made it sets
                    // fs to null, which the next check turns into a null result.
                    FileUtil.createUniqueFileRoutine(sourceLocation, friendlyName, uniqueName, extension, out fs);

                    if (fs == null)
                        return null;
                    attr.Value = fs.Name;
                    StreamWriter sw = new StreamWriter(fs);
                    XmlDocument resultDom = new XmlDocument();
                    resultDom.LoadXml(ds.GetXml());

                    // OS390 results carry the routine in a CREATESTMT column, and other platforms
                    // in a TEXT column. Both paths read the first row under the DataSet's default
                    // NewDataSet root.
                    if (platformName == DbPlatformName.OS390)
                        xPath1 = "/NewDataSet/" + objectType.ToString() + "/CREATESTMT";
                    else
                        xPath1 = "/NewDataSet/" + objectType.ToString() + "/TEXT";

                    XmlNode sourceXMLNode = resultDom.SelectSingleNode(xPath1);

                    String source = null;
                    if (sourceXMLNode != null)
                    {
                        source = sourceXMLNode.InnerText;
                        sw.Write(source);
                        source = fs.Name;
                    }
                    sw.Close();
                    fs.Close();
                    finalFileName = fs.Name;
                }
            }
            catch
            {

            }
            return finalFileName;

        }

        /// <summary>
        /// Finds the stored procedure, in any cached connection, whose FileName attribute equals
        /// fileName. Only SPS containers are searched, so a function's file gives null. An empty
        /// name or an expression that fails to evaluate also gives null.
        /// </summary>
        internal XmlNode getRoutineInfoFromFile(String fileName)
        {
            XmlNode node = null;
            try
            {

                if (StringUtil.bIsStringValid(fileName))
                {
                    // For C:\src\P1.db2 this gives
                    // DATACONNECTIONS/DATACONNECTION/SPS/SP[@FileName="C:\src\P1.db2"], always
                    // with double quotes around the name.
                    String xPath = CacheElem.DATACONNECTIONS + "/" +CacheElem.DATACONNECTION + "/" +
                                   ObjectType.SP.ToString()+ "S/" + ObjectType.SP.ToString() +
                                   "[@" + CacheElem.FileName + "=\"" + fileName + "\"]";

                    XmlNode tempNode = domInstance.SelectSingleNode(xPath);

                    if(tempNode != null)
                        node=tempNode;
                }
            }
            catch
            { 
            
            }
            return node;
        }
        /// <summary>
        /// Reads the object's DDLFileName attribute. When xmlFromWizard is valid XML, it returns
        /// the wizard XML merged by addAdditionalNodesToProcessDDL with the DDL read from that
        /// file; otherwise it returns the file path. It returns an empty string when the object or
        /// attribute is missing. If the recorded file no longer exists, the attribute is also
        /// removed from the cache.
        /// </summary>
        internal String getDDL(ObjectType objectType, String owner,
                               String uniqueName, ModelConn modelConn, String xmlFromWizard)
        {
            String theFileName = "";
            String fileName = null;
            String ddlFromCacheOnDisk = null;

            String objectNameOrIdColStr;
            String objectSchemaStr;

            if (modelConn.PlatformName == DbPlatformName.NONE)
            {
                XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                String platformNameString = null;
                if (connNode != null)
                {
                    platformNameString = XmlObjectUtil.getPlatformNameFromNode(connNode);
                }

                if (platformNameString != null)
                {
                    modelConn.PlatformName = XmlObjectUtil.getPlatformNameFromString(platformNameString);
                }
            }


            getObjectColumnForPlatform(objectType, modelConn.PlatformName,
                                                           out objectSchemaStr,
                                                           out objectNameOrIdColStr);

            String ownerQuote = "\"";
            String objectQuote = "\"";

            if (owner.IndexOf("\"") >= 0)
                ownerQuote = "'";
            if (uniqueName.IndexOf("\"") >= 0)
                objectQuote = "'";

            String xPath = connXPath + "/" + objectType.ToString() + "S/" + objectType.ToString() +
                "[" + objectSchemaStr + "=" + ownerQuote + owner + ownerQuote + " and " +
                        objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";


            XmlNode node = domInstance.SelectSingleNode(xPath);

            if (node != null)
            {
                XmlAttribute attr = node.Attributes[CacheElem.DDLFileName.ToString()];

                if (attr != null)
                {
                    fileName = attr.Value;
                    if (!File.Exists(fileName)) // looks like somebody deleted the file; remove attr from cache
                    {
                        node.Attributes.Remove(attr);
                        theFileName = "";
                        return theFileName;
                    }

                    XmlDocument wizDom = null;
                    ddlFromCacheOnDisk = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ReadFromTheFile(fileName);
                    // With valid wizard XML but an empty or unreadable DDL file, the result stays
                    // an empty string.
                    if (XmlUtil.bIsValidXml(xmlFromWizard, out wizDom))
                    {
                        if (ddlFromCacheOnDisk != null && ddlFromCacheOnDisk.Length != 0)
                        {
                            //Add nodes as the total xml from wizard 
                            String fileContentsFinal = addAdditionalNodesToProcessDDL(xmlFromWizard, ddlFromCacheOnDisk, objectType);
                            theFileName = fileContentsFinal;
                        }
                    }
                    else
                    {
                        theFileName = fileName;
                    }
                }
            }


            return theFileName;
        }

        /// <summary>
        /// Reads cached discovery data: 0 returns the Instances element, 1 returns the Databases of
        /// serverName, and any other value returns null. Nothing is enumerated here; the
        /// GET_INSTANCES case of ProcessResult fills these nodes through refreshServers and
        /// refreshDatabases.
        /// </summary>
        internal String getDB2Instances(int retObjectType, String serverName)
        {
            String retVal = null;

            if (retObjectType == 0)
            {
                retVal = getServers();
            }
            else if (retObjectType == 1)
            {
                retVal = getDatabases(serverName);
            }

            return retVal;
        }

        /// <summary>
        /// Returns null, not an empty list, when the cache has no connections. The match-list
        /// methods check both null and Count for that reason.
        /// </summary>
        public ArrayList getAllConnectionNames()
        {
            String allconnString = getAllConnections();
            ArrayList connNames = null;
            if (allconnString != null && allconnString.Length != 0)
            {
                connNames = XmlObjectUtil.getConnectionNamesFromXml(allconnString);
            }
            return connNames;

        }

        /// <summary>
        /// The match is exact and case-sensitive. A name matching none of the four types leaves
        /// NONE.
        /// </summary>
        public void getObjectTypeFromString(string objectName, out ObjectType objectType)
        {
            // Each test runs independently, but the four names differ, so at most one of them can
            // match.
            objectType = ObjectType.NONE;

            if (string.Compare(objectName, ObjectType.TABLE.ToString()) == 0)
                objectType = ObjectType.TABLE;
            if (string.Compare(objectName, ObjectType.VIEW.ToString()) == 0)
                objectType = ObjectType.VIEW;
            if (string.Compare(objectName, ObjectType.SP.ToString()) == 0)
                objectType = ObjectType.SP;
            if (string.Compare(objectName, ObjectType.UDF.ToString()) == 0)
                objectType = ObjectType.UDF;

        }

        /// <summary>
        /// The match ignores case. An unrecognised string gives NONE.
        /// </summary>
        public DbPlatformName getPlatformNameFromString(string platformNameStr)
        {
            // Each platform name is tested in turn, ignoring case, so "luw" maps to LUW. A null
            // string matches none of them, because Compare orders null before any string, and the
            // result is NONE.
            DbPlatformName platFormName = DbPlatformName.NONE;

            if (string.Compare(platformNameStr, DbPlatformName.LUW.ToString(),
                    true) == 0)
                platFormName = DbPlatformName.LUW;
            if (string.Compare(platformNameStr, DbPlatformName.OS390.ToString(),
                                           true) == 0)
                platFormName = DbPlatformName.OS390;
            if (string.Compare(platformNameStr, DbPlatformName.AS400.ToString(),
                                           true) == 0)
                platFormName = DbPlatformName.AS400;
            if (string.Compare(platformNameStr, DbPlatformName.DB2_DBPLAT_UX.ToString(),
                                           true) == 0)
                platFormName = DbPlatformName.DB2_DBPLAT_UX;
            if (string.Compare(platformNameStr, DbPlatformName.UW.ToString(),
                                           true) == 0)
                platFormName = DbPlatformName.UW;
            if (string.Compare(platformNameStr, DbPlatformName.DB2_DBPLAT_VM.ToString(),
                                           true) == 0)
                platFormName = DbPlatformName.DB2_DBPLAT_VM;
            return platFormName;
        }

        /// <summary>
        /// Gives the names of the schema and name columns that identify an object of a given type
        /// on a given platform; every object XPath in the class is built from them. LUW,
        /// DB2_DBPLAT_UX, UW and DB2_DBPLAT_VM share one mapping, and AS400 uses the same names.
        /// OS390 differs only for procedures, which are named by PROCNAME instead of SPECIFICNAME.
        /// Types without a mapping, and NONE or any other platform, leave both outputs null.
        /// </summary>
        public void getObjectColumnForPlatform(ObjectType objectType,
                                                              DbPlatformName platformName,
                                                              out String schemaColName,
                                                              out String objectNameOrIdColName)
        {
            schemaColName = null;
            objectNameOrIdColName = null;

            // Worked case: SP on OS390 gives PROCSCHEMA and PROCNAME; SP on LUW gives PROCSCHEMA
            // and SPECIFICNAME; VIEW on any listed platform gives TABSCHEMA and TABNAME.
            switch (platformName)
            {
                case DbPlatformName.LUW:
                case DbPlatformName.DB2_DBPLAT_UX:
                case DbPlatformName.UW:
                case DbPlatformName.DB2_DBPLAT_VM:
                    if (objectType == ObjectType.TABLE || objectType == ObjectType.VIEW)
                    {
                        schemaColName = "TABSCHEMA";
                        objectNameOrIdColName = "TABNAME";
                    }
                    if (objectType == ObjectType.SP)
                    {
                        schemaColName = "PROCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }
                    if (objectType == ObjectType.UDF)
                    {
                        schemaColName = "FUNCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }
                    if (objectType == ObjectType.INDEX)
                    {
                        schemaColName = "INDSCHEMA";
                        objectNameOrIdColName = "INDNAME";
                    }
                    if (objectType == ObjectType.TRIGGER)
                    {
                        schemaColName = "TRIGSCHEMA";
                        objectNameOrIdColName = "TRIGNAME";
                    }
                    break;

                case DbPlatformName.OS390:
                    if (objectType == ObjectType.TABLE || objectType == ObjectType.VIEW)
                    {
                        schemaColName = "TABSCHEMA";
                        objectNameOrIdColName = "TABNAME";
                    }
                    if (objectType == ObjectType.SP)
                    {

                        schemaColName = "PROCSCHEMA";
                        objectNameOrIdColName = "PROCNAME";
                    }
                    if (objectType == ObjectType.UDF)
                    {
                        schemaColName = "FUNCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }
                    if (objectType == ObjectType.INDEX)
                    {
                        schemaColName = "INDSCHEMA";
                        objectNameOrIdColName = "INDNAME";
                    }
                    if (objectType == ObjectType.TRIGGER)
                    {
                        schemaColName = "TRIGSCHEMA";
                        objectNameOrIdColName = "TRIGNAME";
                    }
                    break;
                case DbPlatformName.AS400:
                    if (objectType == ObjectType.TABLE || objectType == ObjectType.VIEW)
                    {
                        schemaColName = "TABSCHEMA";
                        objectNameOrIdColName = "TABNAME";
                    }
                    if (objectType == ObjectType.SP)
                    {
                        schemaColName = "PROCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";                        
                    }
                    if (objectType == ObjectType.UDF)
                    {
                        schemaColName = "FUNCSCHEMA";
                        objectNameOrIdColName = "SPECIFICNAME";
                    }
                    if (objectType == ObjectType.INDEX)
                    {
                        schemaColName = "INDSCHEMA";
                        objectNameOrIdColName = "INDNAME";
                    }
                    if (objectType == ObjectType.TRIGGER)
                    {
                        schemaColName = "TRIGSCHEMA";
                        objectNameOrIdColName = "TRIGNAME";
                    }
                    break;

                // An unlisted platform leaves both names null. Callers that test them with
                // bIsStringValid, such as the GET_DDL and index cases of ProcessResult, then
                // return null.
                default:
                    return;
            }

        }
        /// <summary>
        /// Returns the named connection's OS390 options element as XML. It returns null when the
        /// connection or that element is missing; createDataConnectionTemplate adds the element
        /// only for OS390 connections.
        /// </summary>
        internal String getzOSConnectionInfoString(String connName)
        {
            String connInfoString = null;


            String quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);


            String xPath = commonXpath + "[@DBCONNNAME=" +
                                         quote + connName + quote + "]/" + Options390.OptionsOs390.ToString();

            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                connInfoString = node.OuterXml;
            }
            return connInfoString;

        }
        /// <summary>
        /// Replaces the named connection's OS390 options element with the root of the given XML,
        /// returning true when the swap happens. Invalid XML, a missing connection or options
        /// element, or any exception gives false and leaves the cache as it was.
        /// </summary>
        internal bool setzOSConnectionInfoString(String connName, String zOSConnInfo)
        {
            bool retVal = false;
            try
            {
                XmlDocument doc = new XmlDocument();
                if (XmlUtil.bIsValidXml(zOSConnInfo, out doc))
                {
                    string quote = "\"";
                    XmlUtil.getXPathFixChar(connName, out  quote);

                    String xPath1 = commonXpath + "[@DBCONNNAME=" + quote + connName + quote + "]/" + Options390.OptionsOs390.ToString();

                    XmlNode node = domInstance.SelectSingleNode(xPath1);
                    if (node != null)
                    {
                        // The parsed root belongs to doc, so it is imported into the shared
                        // document before it can replace the cached element.
                        XmlNode impNode = domInstance.ImportNode(doc.DocumentElement, true);
                        if (impNode != null)
                        {
                            // ReplaceChild keeps the options at the same position among the
                            // connection's children.
                            node.ParentNode.ReplaceChild(impNode, node);
                            retVal = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// With bDeep false only the connection element and its attributes are returned, without
        /// filters or cached objects; with true the whole subtree is returned. The copy comes from
        /// ImportNode within the same document, so the cached node itself is not touched.
        /// </summary>
        internal String getConnectionInfoString(String connName, bool bDeep)
        {
            String connInfoString = null;

            string quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);

            String xPath = commonXpath + "[@DBCONNNAME=" +
                                         quote + connName + quote + "]";

            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                XmlNode impNode = domInstance.ImportNode(node, bDeep);
                connInfoString = impNode.OuterXml;
            }


            return connInfoString;

        }

        /// <summary>
        /// Reads the named connection into a ModelConn without changing the selected connection,
        /// unlike setConn. modelConn is null when the name is not cached.
        /// </summary>
        internal void getConnectionInfo(String connName, out ModelConn modelConn)
        {
            string quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);

            String xPath = commonXpath + "[@DBCONNNAME=" +
                                         quote + connName + quote + "]";

            modelConn = null;

            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                modelConn = XmlObjectUtil.setModelConnFromNode(node);
            }
        }

        /// <summary>
        /// Rewrites the attributes of the connection named modelConn.ConnName from modelConn and
        /// returns the element's attribute-only XML. It returns null when that name is not cached.
        /// Child elements such as filters and cached objects stay as they are.
        /// </summary>
        internal String setConnectionInfo(ModelConn modelConn)
        {
            String connInfoString = null;

            string quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);


            String xPath = commonXpath + "[@DBCONNNAME=" +
                                         quote + modelConn.ConnName + quote + "]";
            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                // All attributes are cleared first, so no attribute that modelConn no longer sets
                // survives the rewrite.
                node.Attributes.RemoveAll();

                XmlObjectUtil.setNodeFromModelConn(domInstance, modelConn, ref node);

                // A shallow ImportNode gives an attribute-only copy, so the returned XML leaves
                // out the cached objects.
                XmlNode impNode = domInstance.ImportNode(node, false);
                connInfoString = impNode.OuterXml;
            }

            return connInfoString;
        }

        /// <summary>
        /// Works like setConnectionInfo but finds the node by org_connName, so modelConn may carry
        /// a new name that becomes the node's DBCONNNAME. After the change it calls
        /// saveBackupToFileSystem, which writes backup_domInstance rather than the shared document.
        /// </summary>
        internal String modifyConnectionInfo(String org_connName, ModelConn modelConn)
        {
            String connInfoString = null;

            string quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);

            String xPath = commonXpath + "[@DBCONNNAME=" +
                                         quote + org_connName + quote + "]";
            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                node.Attributes.RemoveAll();

                XmlObjectUtil.setNodeFromModelConn(domInstance, modelConn, ref node);

                XmlNode impNode = domInstance.ImportNode(node, false);
                connInfoString = impNode.OuterXml;
                saveBackupToFileSystem();

            }

            return connInfoString;
        }

        /// <summary>
        /// Returns a DATACONNECTIONS document that lists each connection as an attribute-only copy,
        /// or null when getXmlForTags finds nothing. Routing the data through a string and a second
        /// document strips filters and cached objects from the copies.
        /// </summary>
        internal String getAllConnections()
        {
            String allConnInfoString = XmlUtil.getXmlForTags(domInstance, commonXpath);
            if (allConnInfoString == null)
                return null;
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml(allConnInfoString);

            XmlDocument outputDom = new XmlDocument();
            XmlElement rootElem = outputDom.CreateElement(CacheElem.DATACONNECTIONS.ToString());
            outputDom.AppendChild(rootElem);
            XmlNode newNode = null;

            if (xmldoc != null)
            {
                String xpath = CacheElem.DATACONNECTION.ToString();
                // DATACONNECTION is relative here, so only direct children of the loaded root are
                // taken.
                XmlNodeList connNodes = xmldoc.DocumentElement.SelectNodes(xpath);

                if (connNodes != null)
                {
                    foreach (XmlNode node in connNodes)
                    {
                        newNode = outputDom.ImportNode(node, false);
                        rootElem.AppendChild(newNode);
                    }
                }
                if (outputDom != null)
                {
                    allConnInfoString = outputDom.OuterXml;
                }
            }

            return allConnInfoString;
        }

        /// <summary>
        /// Returns one ModelConn for each connection node that XmlObjectUtil can convert, skipping
        /// nodes that give null. The result is null when getXmlNodesForTags returns null.
        /// </summary>
        internal ArrayList getAllModelConns()
        {
            XmlNodeList nodes = XmlUtil.getXmlNodesForTags(domInstance, commonXpath);
            ArrayList retVal = null;
            if (nodes != null)
            {
                retVal = new ArrayList();
                foreach (XmlNode node in nodes)
                {
                    ModelConn modelConn = XmlObjectUtil.setModelConnFromNode(node);
                    if (modelConn != null)
                        retVal.Add(modelConn);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Works like getAllModelConns, but each ModelConn first goes through DbUtil.fixUserInfo.
        /// When fixUserInfo reports a message, the corrected connection is written back with
        /// modifyConnectionInfo and the message is appended to errorString. errorString stays null
        /// when no connection needed a fix.
        /// </summary>
        internal ArrayList getAndFixAllModelConnections(out String errorString)
        {
            errorString = null;

            XmlNodeList nodes = XmlUtil.getXmlNodesForTags(domInstance, commonXpath);
            ArrayList retVal = null;
            if (nodes != null)
            {
                retVal = new ArrayList();
                foreach (XmlNode node in nodes)
                {
                    String tempErrorString = null;
                    ModelConn modelConn = XmlObjectUtil.setModelConnFromNode(node);

                    // fixUserInfo takes the ModelConn by ref, so it may replace it or set it to
                    // null. The null check that follows covers both a failed conversion and a
                    // failed fix.
                    DbUtil.fixUserInfo(ref modelConn, ref tempErrorString);

                    if (modelConn != null)
                    {
                        retVal.Add(modelConn);
                        if (StringUtil.bIsStringValid(tempErrorString))
                        {
                            modifyConnectionInfo(modelConn.ConnName, modelConn);
                            // In C#, adding a string to null treats the null as empty, so the
                            // first message needs no special start.
                            errorString += tempErrorString;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Adds a connection skeleton to the cache, sets its attributes from modelConn and returns
        /// its attribute-only XML. A name that is already cached is added as a second element, and
        /// lookups by name then find the first one in document order.
        /// </summary>
        internal String addConnection(ModelConn modelConn, Filter filter)
        {

            XmlNode connNode = createDataConnectionTemplate(filter, modelConn);
            XmlObjectUtil.setNodeFromModelConn(domInstance, modelConn, ref connNode);
            XmlNode importNode = domInstance.ImportNode(connNode, false);
            return importNode.OuterXml;
        }

        /// <summary>
        /// Removes the named connection element when it is cached. Source files are handled as the
        /// comment below describes.
        /// </summary>
        internal void removeConnection(String connName)
        {
            String quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);
            String xPath = commonXpath + "[@DBCONNNAME=" + quote + connName + quote + "]";

            XmlNode node = domInstance.SelectSingleNode(xPath);

            if (node != null)
            {
                node.ParentNode.RemoveChild(node);
            }
            // routineSourceLocation belongs to the connection last chosen with setConn, so its
            // files are removed only when that connection is connName.
            if (connName == this.connName)
                removeServerFiles();
        }

        /// <summary>
        /// Deletes the selected connection's source folder: first the files at its top level, then
        /// the files one level down, then the folder tree with a recursive delete. Any IO error is
        /// caught and ignored, so a file that cannot be deleted can leave part of the folder behind
        /// without the caller being told.
        /// </summary>
        internal void removeServerFiles()
        {
            try
            {
                if (routineSourceLocation != null && Directory.Exists(routineSourceLocation))
                {
                    String[] allFiles = Directory.GetFiles(routineSourceLocation);
                    foreach (String fileName in allFiles)
                        File.Delete(fileName);

                    String[] allDirs = Directory.GetDirectories(routineSourceLocation);

                    foreach (String dirName in allDirs)
                    {
                        allFiles = Directory.GetFiles(dirName);
                        foreach (String fileName in allFiles)
                            File.Delete(fileName);
                    }

                    // The recursive delete also removes deeper subfolders that the two loops above
                    // do not reach.
                    Directory.Delete(routineSourceLocation, true);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Changes the DBCONNNAME attribute of the connection found under oldConnName. If that
        /// connection was the selected one, connXPath and this.connName still hold the old name, so
        /// lookups through them find nothing until setConn runs with the new name.
        /// </summary>
        internal void renameConnection(String oldConnName, String newConnName)
        {
            String quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);
            String xPath = commonXpath + "[@DBCONNNAME=" +
                                  quote + oldConnName + quote + "]";

            XmlNode node = domInstance.SelectSingleNode(xPath);
            if (node != null)
            {
                // Any node matched by the DBCONNNAME predicate above has that attribute, so the
                // indexer returns it.
                node.Attributes[CacheElem.DBCONNNAME.ToString()].Value = newConnName;

            }
        }

        /// <summary>
        /// For CONNECTION, empties the TABLES, VIEWS, SPS, UDFS, SCHEMAS and UDTS containers of the
        /// selected connection, keeping each container's FILTER, and then deletes the connection's
        /// source files. For any other type it removes the single object matched by owner and
        /// uniqueName. connName is used only to read the platform; the containers and the object
        /// are found through connXPath.
        /// </summary>
        internal void removeObject(String owner, String uniqueName,
                                        ObjectType objectType, String connName)
        {
            
            ModelConn modelConn = null;
            // The ModelConn is used below only for its platform, which picks the column pair.
            getConnectionInfo(connName, out modelConn);

            if (objectType == ObjectType.CONNECTION)
            {
                // Remove all objects here
                String xPath = connXPath + "/" + ObjectType.TABLE + "S";

                XmlNode tableNode = domInstance.SelectSingleNode(xPath);

                if (tableNode != null)
                {
                    String specXPath = xPath + "/" + CacheElem.FILTER;
                    XmlNode filterNode = domInstance.SelectSingleNode(specXPath);


                    XmlNode newFilterNode = null;
                    if (filterNode != null)
                    {

                        // The FILTER is copied before RemoveAll, which also clears attributes such
                        // as Refresh_TS. The copy is then put back as the container's only child.
                        newFilterNode = domInstance.ImportNode(filterNode, true);
                    }
                    tableNode.RemoveAll();


                    if (newFilterNode != null)
                        tableNode.AppendChild(newFilterNode);
                }

                xPath = connXPath + "/" + ObjectType.VIEW + "S";

                tableNode = domInstance.SelectSingleNode(xPath);
                if (tableNode != null)
                {
                    String specXPath = xPath + "/" + CacheElem.FILTER;
                    XmlNode filterNode = domInstance.SelectSingleNode(specXPath);


                    XmlNode newFilterNode = null;
                    if (filterNode != null)
                    {

                        newFilterNode = domInstance.ImportNode(filterNode, true);
                    }
                    tableNode.RemoveAll();
                    if (newFilterNode != null)
                        tableNode.AppendChild(newFilterNode);
                }

                xPath = connXPath + "/" + ObjectType.SP + "S";

                tableNode = domInstance.SelectSingleNode(xPath);
                if (tableNode != null)
                {
                    String specXPath = xPath + "/" + CacheElem.FILTER;
                    XmlNode filterNode = domInstance.SelectSingleNode(specXPath);


                    XmlNode newFilterNode = null;
                    if (filterNode != null)
                    {

                        newFilterNode = domInstance.ImportNode(filterNode, true);
                    }
                    tableNode.RemoveAll();
                    if (newFilterNode != null)
                        tableNode.AppendChild(newFilterNode);
                }
                xPath = connXPath + "/" + ObjectType.UDF + "S";

                tableNode = domInstance.SelectSingleNode(xPath);
                if (tableNode != null)
                {
                    String specXPath = xPath + "/" + CacheElem.FILTER;
                    XmlNode filterNode = domInstance.SelectSingleNode(specXPath);


                    XmlNode newFilterNode = null;
                    if (filterNode != null)
                    {

                        newFilterNode = domInstance.ImportNode(filterNode, true);
                    }
                    tableNode.RemoveAll();
                    if (newFilterNode != null)
                        tableNode.AppendChild(newFilterNode);
                }

                xPath = connXPath + "/" + ObjectType.SCHEMA + "S";

                tableNode = domInstance.SelectSingleNode(xPath);
                if (tableNode != null)
                {
                    String specXPath = xPath + "/" + CacheElem.FILTER;
                    XmlNode filterNode = domInstance.SelectSingleNode(specXPath);


                    XmlNode newFilterNode = null;
                    if (filterNode != null)
                    {

                        newFilterNode = domInstance.ImportNode(filterNode, true);
                    }
                    tableNode.RemoveAll();
                    if (newFilterNode != null)
                        tableNode.AppendChild(newFilterNode);
                }

                xPath = connXPath + "/" + ObjectType.UDT + "S";

                tableNode = domInstance.SelectSingleNode(xPath);
                if (tableNode != null)
                {
                    String specXPath = xPath + "/" + CacheElem.FILTER;
                    XmlNode filterNode = domInstance.SelectSingleNode(specXPath);


                    XmlNode newFilterNode = null;
                    if (filterNode != null)
                    {

                        newFilterNode = domInstance.ImportNode(filterNode, true);
                    }
                    tableNode.RemoveAll();
                    if (newFilterNode != null)
                        tableNode.AppendChild(newFilterNode);
                }

                // removeServerFiles works on routineSourceLocation, so the files removed are those
                // of the selected connection.
                removeServerFiles();
                return;
            }


            String objectNameOrIdColStr=null;
            String objectSchemaStr=null;

            if (modelConn.PlatformName == DbPlatformName.NONE)
            {
                XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                String platformNameString = null;
                if (connNode != null)
                {
                    platformNameString = XmlObjectUtil.getPlatformNameFromNode(connNode);
                }

                if (platformNameString != null && platformNameString.Length!=0)
                {
                    modelConn.PlatformName = XmlObjectUtil.getPlatformNameFromString(platformNameString);
                }
            }
            getObjectColumnForPlatform(objectType, modelConn.PlatformName,
                                                        out objectSchemaStr,
                                                        out objectNameOrIdColStr);

            String ownerQuote = "\"";
            String objectQuote = "\"";

            if (owner.IndexOf("\"") >= 0)
                ownerQuote = "'";
            if (uniqueName.IndexOf("\"") >= 0)
                objectQuote = "'";

            // For a VIEW named V1 in schema HR on LUW this gives
            // connXPath/VIEWS/VIEW[TABSCHEMA="HR" and TABNAME="V1" ]. The space before the bracket
            // does not change the match.
            String xPath1 = connXPath + "/" + objectType.ToString() + "S/" + objectType.ToString() +
                   "[" + objectSchemaStr + "=" + ownerQuote + owner + ownerQuote + " and " +
                   objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + " ]";
            XmlNode node = domInstance.SelectSingleNode(xPath1);

            if (node != null)
            {
                node.ParentNode.RemoveChild(node);

            }




        }

        /// <summary>
        /// Removes one index or trigger stored under its table or view. The path leads from the
        /// selected connection to the parent object, which is found by tabName and tabSchema
        /// through the invocation type's column pair, then down to the child container and to the
        /// child matched by owner and uniqueName.
        /// </summary>
        internal void removeIndexesTriggers(String owner, String uniqueName,
                                        ObjectType objectType, ObjectType invocationObjType,
                                        ModelConn modelConn, String tabName, String tabSchema)
        {
            String objectNameOrIdColStr=null;
            String objectSchemaStr=null;
            String indexObjectNameOrIdColStr=null;
            String indexObjectSchemaStr=null;

            if (modelConn.PlatformName == DbPlatformName.NONE)
            {
                XmlNode connNode = domInstance.SelectSingleNode(connXPath);
                String platformNameString = null;
                if (connNode != null)
                {
                    platformNameString = XmlObjectUtil.getPlatformNameFromNode(connNode);
                }

                if (platformNameString != null && platformNameString.Length != 0)
                {
                    modelConn.PlatformName = XmlObjectUtil.getPlatformNameFromString(platformNameString);
                }
            }

            // Two column pairs are needed: one for the parent object and one for the index or
            // trigger itself.
            getObjectColumnForPlatform(invocationObjType, modelConn.PlatformName,
                                                        out indexObjectSchemaStr,
                                                        out indexObjectNameOrIdColStr);

            getObjectColumnForPlatform(objectType, modelConn.PlatformName,
                                                        out objectSchemaStr,
                                                        out objectNameOrIdColStr);
                                                        
            String ownerQuote = "\"";
            String objectQuote = "\"";
            String tabNameQuote = "\"";
            String tabSchemaQuote = "\"";

            if (owner.IndexOf("\"") >= 0)
                ownerQuote = "'";
            if (uniqueName.IndexOf("\"") >= 0)
                objectQuote = "'";
            if (tabName.IndexOf("\"") >= 0)
                tabNameQuote = "'";
            if (tabSchema.IndexOf("\"") >= 0)
                tabSchemaQuote = "'";


            String xPath1 = connXPath + "/" + invocationObjType.ToString() + "S/" + invocationObjType.ToString() +
                 "[" + indexObjectSchemaStr + "=" + tabNameQuote + tabName + tabNameQuote + " and " +
                 indexObjectNameOrIdColStr + "=" + tabSchemaQuote + tabSchema + tabSchemaQuote + "]/" + objectType.ToString() + "S/" + objectType.ToString() +
                   "[" + objectSchemaStr + "=" + ownerQuote + owner + ownerQuote + " and " +
                   objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + " ]";

            XmlNode node = domInstance.SelectSingleNode(xPath1);

            if (node != null)
            {
                node.ParentNode.RemoveChild(node);

            }
        }

        /// <summary>
        /// Returns the selected connection's filter for a type. CONNECTION and SCHEMA share the
        /// connection-level FILTER, while every other type reads its container's FILTER. When no
        /// FILTER is cached, a default Filter is returned.
        /// </summary>
        internal Filter getFilter(ObjectType objectType)
        {
            String specXPath = null;
            XmlNode node = null;

            if (objectType == ObjectType.CONNECTION || objectType == ObjectType.SCHEMA)
                specXPath = connXPath + "/" + CacheElem.FILTER;
            else
                specXPath = connXPath + "/" + objectType.ToString() + "S/" + CacheElem.FILTER;
            node = domInstance.SelectSingleNode(specXPath);

            Filter filter = new Filter();

            if (node != null)
                filter = XmlObjectUtil.setFilterFromNode(node);

            return filter;
        }

        /// <summary>
        /// Replaces the FILTER element that getFilter reads for the same type with a new one built
        /// from filter. When that FILTER does not exist yet, nothing changes.
        /// </summary>
        internal void setFilter(ObjectType objectType, Filter filter)
        {
            XmlNode node = null;
            String specxPath = null;
            if (objectType == ObjectType.CONNECTION || objectType == ObjectType.SCHEMA)
                specxPath = connXPath + "/" + CacheElem.FILTER;
            else
                specxPath = connXPath + "/" + objectType.ToString() + "S/" + CacheElem.FILTER;
            node = domInstance.SelectSingleNode(specxPath);
            if (node != null)
            {
                XmlNode filterNode = null;
                createFilterNode(filter, ref filterNode);
                // ReplaceChild keeps the new FILTER at the old one's position, which for
                // containers is ahead of the object rows.
                node.ParentNode.ReplaceChild(filterNode, node);
            }


        }


        /// <summary>
        /// Creates any missing folders of the chain &lt;AppData&gt;\IBM\vsnet2005. With
        /// isRoutineSourceLocation it also creates server_files and, when a connection is selected,
        /// a subfolder named after it. It returns false only when getAppDataLocation gives nothing;
        /// directory errors are thrown to the caller.
        /// </summary>
        internal bool createCacheLocation(bool isRoutineSourceLocation)
        {
            string appDataLocation = FileUtil.getAppDataLocation();

            if(appDataLocation == null || appDataLocation.Length == 0)
                return false;
            
            if (!Directory.Exists(appDataLocation))
                Directory.CreateDirectory(appDataLocation);

            appDataLocation = appDataLocation + "\\IBM";

            if (!Directory.Exists(appDataLocation))
                Directory.CreateDirectory(appDataLocation);

            appDataLocation = appDataLocation + "\\vsnet2005";
            if (!Directory.Exists(appDataLocation))
                Directory.CreateDirectory(appDataLocation);

            if (isRoutineSourceLocation)
            {
                appDataLocation = appDataLocation + "\\server_files";
                if (!Directory.Exists(appDataLocation))
                    Directory.CreateDirectory(appDataLocation);

                if (StringUtil.bIsStringValid(connName))
                {
                    String connNameLocation = connName;
                    // The name is made file-friendly the same way as in setConn, so this folder is
                    // the one routineSourceLocation names.
                    FileUtil.fixNameToFileFriendly(ref  connNameLocation);

                    appDataLocation = appDataLocation + "\\" + connNameLocation;
                    if (!Directory.Exists(appDataLocation))
                        Directory.CreateDirectory(appDataLocation);
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the same connection XPath as getConnXPath, without selecting anything or changing
        /// state.
        /// </summary>
        internal string buildXPathForConn(String connName)
        {
            String quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);
            return commonXpath + "[@DBCONNNAME=" + quote + connName + quote + "]";
        }

        /// <summary>
        /// Writes the platform name and version onto the connection node at xPath through
        /// XmlObjectUtil. A path that matches nothing is ignored.
        /// </summary>
        internal void setPlatformInfo(String xPath, DbPlatformName platformName, 
                                                    DbPlatformVersion platformVersion)
        {
            XmlNode connNode = domInstance.SelectSingleNode(xPath);
            if (connNode != null)
            {
                XmlObjectUtil.setPlatformInfoNode(domInstance, platformName.ToString(),
                                        platformVersion.ToString(), ref connNode);
            }
        }


        /// <summary>
        /// ProcessResult calls this with the task's connection name, so most results go to that
        /// connection even when another one is selected; GET_DDL is the exception and uses
        /// connXPath.
        /// </summary>
        internal string getConnXPath(String connName)
        {
            String quote = "\"";
            XmlUtil.getXPathFixChar(connName, out  quote);
            return commonXpath + "[@DBCONNNAME=" + quote + connName + quote + "]";
        }
        /// <summary>
        /// Merges the DataSet returned by a finished task into the cache. It returns event data
        /// holding the XML, text or file path produced, or null when nothing was produced.
        /// Connection name and platform come from the task when it is a TaskDbAccess; such a task
        /// without a connection name gives null, and a known platform is first recorded on the
        /// connection node. Object lists replace a container, refreshes replace one object, details
        /// go under a Details element, routine source and DDL go to files, and instance lists go to
        /// the shared Instances node.
        /// </summary>
        internal ModelResultEventArgs ProcessResult(db2vtask.Task task, System.Data.DataSet result)
        {

            traceMethodProcessResults.enter("ProcessResult", CTrace.traceComponents.DataModel, 1, "CacheUtil.cs", 10);
            traceMethodProcessResults.xml(12, result.GetXml());
            

            XmlDocument resultDom = new XmlDocument();
            // The DataSet serialises with NewDataSet as its root and one child element per row,
            // which is the shape each case below walks.
            resultDom.LoadXml(result.GetXml());

            string xpath = null;
            ObjectType objectType = ObjectType.NONE;
            ObjectType parentObjectType;

            string owner = null;
            string uniqueName = null;

            string objectSchemaStr = null;
            string objectNameOrIdColStr = null;

            XmlNodeList allNodes = null;

            string outputString = null;
            ModelResultEventArgs retVal = null;

            string xmlFromWizard= null;
            DbPlatformName platformName = DbPlatformName.NONE;
            // Only TaskDbAccess tasks carry a connection. For any other task connName stays null,
            // and the connection paths below are built with an empty name.
            TaskDbAccess connTask = task as TaskDbAccess;
            String connName=null;
            if(connTask!=null)
            {
                connName=connTask.ConnName;
                if(!StringUtil.bIsStringValid(connName))
                    return null;
                platformName=connTask.PlatformName;
                // Recording the platform on the node lets later calls such as getDDL or
                // removeObject read it from there when their ModelConn reports NONE.
                if(connTask.PlatformName!=DbPlatformName.NONE)
                    setPlatformInfo(getConnXPath(connName),connTask.PlatformName, connTask.PlatformVersion);

            }

            String quote = "\"";
            String objectQuote = "\"";

            XmlNode newNode = null;
            bool bNewRoutine = true;

            switch ((TaskType)task.Type)
            {

                // For object lists, indexes and triggers are stored under their parent table or
                // view. Every other type replaces the connection's own container of that type.
                case TaskType.GET_SERVEROBJECTS:

                    objectType = ((TaskGetServerObjects)task).ObjectType;
                    if (objectType == ObjectType.INDEX || objectType == ObjectType.TRIGGER)
                    {
                        ObjectType invocationObjType = ((TaskGetServerObjects)task).InvocationObjType;
                        String invocationObjName = ((TaskGetServerObjects)task).InvocationObjName;
                        String invocationObjSchema = ((TaskGetServerObjects)task).InvocationObjSchema;

                        if (resultDom != null && resultDom.DocumentElement!=null)
                        {

                            // The parent's column pair comes from DbUtil here, not from this
                            // class's getObjectColumnForPlatform.
                            DbUtil.getObjectColumnForPlatform(invocationObjType, platformName, out objectSchemaStr,
                                                        out objectNameOrIdColStr);

                            if (!StringUtil.bIsStringValid(invocationObjSchema) ||
                                !StringUtil.bIsStringValid(invocationObjName) ||
                                !StringUtil.bIsStringValid(objectSchemaStr) ||
                                !StringUtil.bIsStringValid(objectNameOrIdColStr))
                            {
                                return null;   
                            }
                            // For indexes of table EMP in schema HR on LUW this is the connection
                            // path followed by /TABLES/TABLE[TABNAME="EMP" and TABSCHEMA="HR"].
                            // The values here always go in double quotes.
                            String invocationObjXpath = getConnXPath(connName) + "/" + invocationObjType.ToString() + "S/" +
                                        invocationObjType.ToString() + "[" + objectNameOrIdColStr + "=\"" +
                                        invocationObjName + "\" and " + objectSchemaStr + "=\"" + invocationObjSchema + "\"]";

                            XmlNode connXmlNode = null;

                            XmlNode objectsXmlNode = null;

                            xpath = invocationObjXpath + "/" + objectType.ToString() + "S";

                            objectsXmlNode = domInstance.SelectSingleNode(xpath);

                            // First fetch for this parent: a new container with a Refresh_TS is
                            // built, filled with a copy of every result row and appended to the
                            // parent. If the parent itself is not cached, nothing is stored and no
                            // output is made.
                            if (objectsXmlNode == null)
                            {
                                connXmlNode = domInstance.SelectSingleNode(invocationObjXpath);
                                if (connXmlNode != null)
                                {
                                    // The container name is the type name plus S, so INDEX gives
                                    // INDEXS and TRIGGER gives TRIGGERS. The table refresh case
                                    // below reads these names back.
                                    XmlElement elem = domInstance.CreateElement(objectType.ToString() + "S");

                                    XmlAttribute attr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                    attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                    elem.Attributes.Append(attr);

                                    foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                                    {
                                        newNode = domInstance.ImportNode(node, true);
                                        if (newNode != null)
                                            elem.AppendChild(newNode);
                                    }
                                    connXmlNode.AppendChild(elem);

                                    objectsXmlNode = domInstance.SelectSingleNode(xpath);
                                }
                            }
                            else
                            {

                                // RemoveAll drops the old rows and attributes, including the old
                                // Refresh_TS, before the new timestamp and rows go in.
                                objectsXmlNode.RemoveAll();

                                XmlAttribute attr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                objectsXmlNode.Attributes.Append(attr);

                                foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                                {
                                    newNode = domInstance.ImportNode(node, true);
                                    if (newNode != null)
                                        objectsXmlNode.AppendChild(newNode);
                                }
                                objectsXmlNode = domInstance.SelectSingleNode(xpath);
                            }
                            if (objectsXmlNode != null)
                                outputString = objectsXmlNode.OuterXml;
                        }


                    }
                    else
                    {
                        xpath = getConnXPath(connName) + "/" + objectType.ToString() + "S";

                        // The FILTER is copied before the container is emptied so it can be put
                        // back first, ahead of the new rows.
                        XmlNode filterNode = domInstance.SelectSingleNode(xpath + "/FILTER");

                        XmlNode objectFilterNode = null;
                        if (filterNode != null)
                            objectFilterNode = domInstance.ImportNode(filterNode, true);

                        // If the connection has no container for this type, nothing is stored and
                        // the output stays null.
                        XmlNode objectsXmlNode = domInstance.SelectSingleNode(xpath);
                        if (objectsXmlNode != null)
                        {
                            // Cached procedure and function rows may point to source files written
                            // by GET_ROUTINESOURCE. Those files are deleted before the rows are
                            // dropped, so no file is left that no row refers to.
                            if (objectType == ObjectType.SP ||
                                objectType == ObjectType.UDF)
                            {
                                for (XmlNode tempFileNode = objectsXmlNode.FirstChild;
                                     tempFileNode != null;
                                     tempFileNode = tempFileNode.NextSibling)
                                {
                                    // The FILTER child carries no FileName, so it is skipped by
                                    // its element name.
                                    if (string.Compare(tempFileNode.Name, CacheElem.FILTER.ToString()) != 0)
                                    {
                                        XmlAttribute tempAttr = tempFileNode.Attributes[CacheElem.FileName.ToString()];
                                        if (tempAttr != null)
                                        {
                                            String tempFileName = tempFileNode.Attributes[CacheElem.FileName.ToString()].Value;
                                            if (tempFileName != null && tempFileName.Length != 0 && File.Exists(tempFileName))
                                                File.Delete(tempFileName);
                                        }
                                    }
                                }

                            }
                            objectsXmlNode.RemoveAll();

                            objectsXmlNode.AppendChild(objectFilterNode);
                            foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                            {
                                newNode = domInstance.ImportNode(node, true);
                                objectsXmlNode.AppendChild(newNode);
                            }
                            // The timestamp is added after the rows, so the returned XML shows the
                            // refresh time on the container.
                            XmlAttribute attr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                            attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                            objectsXmlNode.Attributes.Append(attr);
                            outputString = objectsXmlNode.OuterXml;
                        }


                    }                    
                    break;

                // Refreshes a single object. Indexes and triggers are found through the config
                // XML, which names their parent. Other types are replaced in place by the first
                // result row, or the row is appended to the container when the object is not
                // cached yet.
                case TaskType.REFRESH_SERVEROBJECT:

                    objectType = ((TaskRefreshServerObject)task).ObjectType;
                    owner = ((TaskRefreshServerObject)task).Owner;
                    uniqueName = ((TaskRefreshServerObject)task).UniqueName;
                    String config = ((TaskRefreshServerObject)task).Config;
                    string actRoutineName = "";

                    getObjectColumnForPlatform(objectType, platformName, out objectSchemaStr,
                                                        out objectNameOrIdColStr);

                    quote = "\"";
                    objectQuote = "\"";

                    if (owner.IndexOf("\"") >= 0)
                        quote = "'";
                    if (uniqueName.IndexOf("\"") >= 0)
                        objectQuote = "'";

                    if (objectType == ObjectType.INDEX ||
                        objectType == ObjectType.TRIGGER)
                    {

                        // config must be XML whose root element is named after the type, such as
                        // INDEX. The root carries INV_OBJTYPE, INV_OBJSCHEMA and INV_OBJNAME and
                        // has a CREATEINFO child; without both parts the case returns null.
                        XmlDocument confDom = new XmlDocument();
                        if (XmlUtil.bIsValidXml(config, out confDom))
                        {
                            if (confDom != null && confDom.DocumentElement != null)
                            {

                                XmlNode createInfo = confDom.DocumentElement.SelectSingleNode("CREATEINFO");
                                XmlNode objNode = null;
                                if (createInfo != null)
                                {
                                    objNode = confDom.SelectSingleNode(objectType.ToString());
                                }
                                if (createInfo == null || objNode == null)
                                    return null;

                                if (objNode.Attributes.Count != 0)
                                {
                                    string invObjSchema = null;
                                    string invObjName = null;
                                    // INV_OBJTYPE is read into actRoutineName and converted to the
                                    // parent's ObjectType, such as TABLE, which then picks the
                                    // parent's column pair.
                                    XmlUtil.getAttribute(objNode, "INV_OBJTYPE", out actRoutineName);
                                    XmlUtil.getAttribute(objNode, "INV_OBJSCHEMA", out invObjSchema);
                                    XmlUtil.getAttribute(objNode, "INV_OBJNAME", out invObjName);

                                    parentObjectType = XmlObjectUtil.getObjectTypeFromString(actRoutineName);

                                    string invObjParSchemaStr = "";
                                    string invObjParTabNameStr = "";

                                    getObjectColumnForPlatform(parentObjectType, platformName, out invObjParSchemaStr,
                                                                out invObjParTabNameStr);

                                    if (!StringUtil.bIsStringValid(invObjParSchemaStr) ||
                                        !StringUtil.bIsStringValid(invObjParTabNameStr))
                                    {
                                        return null;
                                    }


                                    // For an index on table EMP in schema HR this is the
                                    // connection path followed by /TABLES/TABLE[TABNAME="EMP" and
                                    // TABSCHEMA="HR"]. The next line then adds /INDEXS/INDEX[...]
                                    // for the index itself.
                                    string parentXpath = getConnXPath(connName) + "/" + parentObjectType.ToString() + "S/" +
                                                        parentObjectType.ToString() + "[" + invObjParTabNameStr + "=\"" +
                                                        invObjName + "\" and " + invObjParSchemaStr + "=\"" + invObjSchema + "\"]";


                                    xpath = parentXpath + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + objectSchemaStr + "=" + quote + owner + quote +
                                                        " and " + objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";

                                    if (domInstance == null)
                                        return null;
                                    XmlNode objectXmNode = domInstance.SelectSingleNode(xpath);
                                    if (objectXmNode != null)
                                    {
                                        // The cached element is emptied before the result is
                                        // checked, so an empty result leaves a bare element in the
                                        // cache and the case returns null.
                                        objectXmNode.RemoveAll();
                                        if (resultDom == null || resultDom.DocumentElement == null ||
                                            resultDom.DocumentElement.ChildNodes.Count == 0)
                                            return null;

                                        XmlNode resultNode = resultDom.DocumentElement.ChildNodes.Item(0);

                                        if (resultNode != null)
                                        {
                                            XmlNode impNode = domInstance.ImportNode(resultNode, true);
                                            if (impNode != null)
                                            {
                                                // The imported first result row takes the old
                                                // element's place and gets a new Refresh_TS.
                                                objectXmNode.ParentNode.ReplaceChild(impNode, objectXmNode);
                                            }
                                            XmlAttribute attr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                            attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                            impNode.Attributes.Append(attr);

                                            outputString = impNode.OuterXml;
                                        }
                                    }
                                    else
                                    {
                                        // The object is not cached but its parent is. When the
                                        // parent already has a container, that container's
                                        // Refresh_TS is renewed and the rows are imported;
                                        // otherwise a new timestamped container holding the rows
                                        // is appended to the parent.
                                        objectXmNode = domInstance.SelectSingleNode(parentXpath);
                                        if (objectXmNode != null)
                                        {
                                            string ind_trig_xpath = parentXpath + "/" + objectType.ToString() + "S";
                                            XmlNode connXmlNode = domInstance.SelectSingleNode(ind_trig_xpath);
                                            if (connXmlNode != null)
                                            {
                                                foreach (XmlAttribute attr in connXmlNode.Attributes)
                                                {
                                                    if (string.Compare(attr.Name, CacheElem.Refresh_TS.ToString(), false) == 0)
                                                        attr.InnerText = DiscoveryUtil.getCurrentTimeStamp();
                                                }
                                                foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                                                {
                                                    newNode = domInstance.ImportNode(node, true);
                                                    if (newNode != null)
                                                    {
                                                        objectXmNode.AppendChild(newNode);
                                                        // With several rows, outputString ends as the XML of
                                                        // the last row.
                                                        outputString = newNode.OuterXml;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                XmlElement elem = domInstance.CreateElement(objectType.ToString() +  "S");
                                                XmlAttribute attr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                                attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                                elem.Attributes.Append(attr);
                                                foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                                                {
                                                    newNode = domInstance.ImportNode(node, true);
                                                    if (newNode != null)
                                                        elem.AppendChild(newNode);
                                                }
                                                objectXmNode.AppendChild(elem);
                                                outputString = elem.OuterXml;
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For tables, views, routines and the other types, bNewRoutine turns true
                        // only when the XPath itself cannot be evaluated.
                        bNewRoutine = false;

                        xpath = getConnXPath(connName) + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + objectSchemaStr + "=" + quote + owner + quote +
                                                " and " + objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";

                        try
                        {
                            // SelectSingleNode throws on an invalid expression, for example one
                            // built from empty column names. The catch then treats the object as
                            // new.
                            newNode = domInstance.SelectSingleNode(xpath);
                        }
                        catch
                        {
                            xpath = getConnXPath(connName) + "/" + objectType.ToString() + "S/" + objectType.ToString();
                            allNodes = domInstance.SelectNodes(xpath);
                            bNewRoutine = true;
                        }

                        if (!bNewRoutine)
                        {
                            if (newNode != null)
                            {
                                // For tables and views, the INDEXS and TRIGGERS children are
                                // cloned before the element is replaced and then appended to the
                                // new element. A refresh therefore keeps indexes and triggers
                                // fetched earlier.
                                if (objectType == ObjectType.TABLE || objectType == ObjectType.VIEW)
                                {
                                    string indexXpath = xpath + "/INDEXS";
                                    XmlNode indexNode = null;

                                    XmlNode tempIndexNode = domInstance.SelectSingleNode(indexXpath);
                                    // Clone keeps the copy in the same document, so it can later
                                    // be appended to impNode, which ImportNode also created in
                                    // domInstance.
                                    if(tempIndexNode!=null)
                                        indexNode=tempIndexNode.Clone();

                                    string triggerXpath = xpath + "/TRIGGERS";

                                    XmlNode triggerNode = null;
                                    XmlNode tempTrigNode = domInstance.SelectSingleNode(triggerXpath);

                                    if(tempTrigNode!=null)
                                        triggerNode=tempTrigNode.Clone();                                    

                                    // RemoveAll runs before the result is checked, so an empty
                                    // result leaves the object element empty in the cache and the
                                    // case returns null.
                                    newNode.RemoveAll();

                                    if (resultDom == null || resultDom.DocumentElement == null ||
                                        resultDom.DocumentElement.ChildNodes.Count == 0)
                                        return null;

                                    XmlNode resultNode = resultDom.DocumentElement.ChildNodes.Item(0);

                                    if(resultNode != null)
                                    {
                                        XmlNode impNode = domInstance.ImportNode(resultNode,true);
                                        if(impNode!=null)
                                        {
                                            if(indexNode!=null)
                                                impNode.AppendChild(indexNode);
                                            
                                            if(triggerNode!=null)
                                                impNode.AppendChild(triggerNode);

                                            if(newNode != null && newNode.ParentNode != null)
                                            {
                                                XmlNode pNode=newNode.ParentNode;
                                                pNode.ReplaceChild(impNode,newNode);
                                            }
                                            XmlAttribute refreshAttr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                            refreshAttr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                            impNode.Attributes.Append(refreshAttr);
                                            outputString = impNode.OuterXml;
                                        }

                                    }
                                }
                                else
                                {
                                    newNode.RemoveAll();

                                    // Item returns null when the result has no rows; the emptied
                                    // element then stays in place and nothing is returned.
                                    XmlNode resultNode = resultDom.DocumentElement.ChildNodes.Item(0);
                                    if( resultNode!=null)
                                    {
                                        XmlNode impNode = domInstance.ImportNode(resultNode,true);
                                        if(impNode!=null)
                                        {
                                            if(newNode != null && newNode.ParentNode != null)
                                            {
                                                XmlNode pNode=newNode.ParentNode;
                                                pNode.ReplaceChild(impNode,newNode);
                                                XmlAttribute refreshAttr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                                refreshAttr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                                impNode.Attributes.Append(refreshAttr);
                                                outputString = impNode.OuterXml;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The object is not cached yet, so the first result row is
                                // appended to its container and stamped with Refresh_TS. Without a
                                // container nothing is stored.
                                xpath = getConnXPath(connName) + "/" + objectType.ToString() + "S";
                                newNode = domInstance.SelectSingleNode(xpath);

                                if (newNode != null)
                                {
                                    XmlNode resultNode = resultDom.DocumentElement.ChildNodes.Item(0);
                                    if (resultNode != null)
                                    {
                                        XmlNode impNode = domInstance.ImportNode(resultNode, true);

                                        if (impNode != null)
                                        {
                                            newNode.AppendChild(impNode);
                                            XmlAttribute attr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                            attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                            impNode.Attributes.Append(attr);

                                            outputString = impNode.OuterXml;
                                        }

                                    }
                                }
                            }
                        }
                    }

                   
                    break;

                // Stores details for many objects at once, in two passes. The first pass empties
                // the Details element of each object named in the result. The second appends each
                // row to its object's Details element, creating it when missing. With two passes,
                // several rows for one object accumulate instead of each row clearing the one
                // before.
                case TaskType.GET_SERVEROBJECTSDETAILS:
                    traceMethodProcessResults.text(14, "GET_SERVEROBJECTSDETAILS");
                    objectType = ((TaskGetServerObjectsDetails)task).ObjectType;

                    getObjectColumnForPlatform(objectType, platformName, out objectSchemaStr,
                                                        out objectNameOrIdColStr);

                    foreach (XmlNode rowNode in resultDom.DocumentElement.ChildNodes)
                    {
                        bool bException = false;
                        // Each row supplies its owner and name from the columns named by the
                        // platform's pair. A row without those columns keeps the values from the
                        // row before.
                        foreach (XmlNode colNode in rowNode)
                        {
                            if (colNode.Name.Equals(objectSchemaStr))
                                owner = colNode.InnerText;
                            if (colNode.Name.Equals(objectNameOrIdColStr))
                                uniqueName = colNode.InnerText;
                        }
                        traceMethodProcessResults.text(15, (owner+":" +uniqueName));

                        quote = "\"";
                        objectQuote = "\"";

                        if (owner.IndexOf("\"") >= 0)
                            quote = "'";
                        if (uniqueName.IndexOf("\"") >= 0)
                            objectQuote = "'";
                        String xpath1 = getConnXPath(connName) + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + objectSchemaStr + "=" + quote + owner + quote +
                                                                " and " + objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";

                        try
                        {
                            newNode = domInstance.SelectSingleNode(xpath1);

                        }
                        catch
                        {
                            // An XPath that cannot be evaluated only skips this row; the other
                            // rows are still processed.
                            bException = true;
                        }
                        if (newNode != null && !bException)
                        {
                            traceMethodProcessResults.xml(16, newNode.InnerXml);
                            XmlNode detailsNode = null;
                            xpath1 = xpath1 + "/" + CacheElem.Details;
                            detailsNode = domInstance.SelectSingleNode(xpath1);

                            if (detailsNode != null)
                            {
                                detailsNode.RemoveAll();
                            }
                        }

                    }
                    XmlNode parentNode = null;
                    // Second pass: the rows are added now that every Details element they belong
                    // to is empty.
                    foreach (XmlNode rowNode in resultDom.DocumentElement.ChildNodes)
                    {
                        bool bException = false;
                        foreach (XmlNode colNode in rowNode)
                        {
                            if (colNode.Name.Equals(objectSchemaStr))
                                owner = colNode.InnerText;
                            if (colNode.Name.Equals(objectNameOrIdColStr))
                                uniqueName = colNode.InnerText;
                        }
                        traceMethodProcessResults.text(15, (owner + ":" + uniqueName));

                        quote = "\"";
                        objectQuote = "\"";

                        if (owner.IndexOf("\"") >= 0)
                            quote = "'";
                        if (uniqueName.IndexOf("\"") >= 0)
                            objectQuote = "'";
                        String xpath1 = getConnXPath(connName) + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + objectSchemaStr + "=" + quote + owner + quote +
                                                                " and " + objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";

                        try
                        {
                            newNode = domInstance.SelectSingleNode(xpath1);
                        }
                        catch
                        {
                            bException = true;
                        }
                        if (newNode != null && !bException)
                        {
                            parentNode = newNode.ParentNode;
                            traceMethodProcessResults.xml(16, newNode.InnerXml);
                            XmlNode detailsNode = null;
                            xpath1 = xpath1 + "/" + CacheElem.Details;
                            detailsNode = domInstance.SelectSingleNode(xpath1);

                            if (detailsNode == null)
                            {
                                XmlNode tempNode = domInstance.CreateElement(CacheElem.Details.ToString());
                                newNode.AppendChild(tempNode);
                                detailsNode = tempNode;
                            }
                            // A Refresh_TS attribute is appended for each row that matches the
                            // object. With several rows, the object's Details element is stamped
                            // again each time.
                            XmlAttribute refreshAttr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                            refreshAttr.Value = DiscoveryUtil.getCurrentTimeStamp();
                            detailsNode.Attributes.Append(refreshAttr);

                            XmlNode impNode = domInstance.ImportNode(rowNode, true);
                            if (impNode != null)
                            {
                                detailsNode.AppendChild(impNode);
                            }

                            traceMethodProcessResults.xml(18, newNode.OuterXml);


                        }
                    }

                    // newNode holds whatever the last lookup returned. When it is set, its
                    // container's XML is returned; otherwise the XML of the last matched object's
                    // container is. Either way the output covers all objects of the type.
                    if (newNode != null)
                    {
                        XmlAttribute refreshAttr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                        refreshAttr.Value = DiscoveryUtil.getCurrentTimeStamp();
                        newNode.Attributes.Append(refreshAttr);
                        outputString = newNode.ParentNode.OuterXml;
                        if (outputString != null && outputString.Length > 0)
                        {
                            traceMethodProcessResults.xml(20, outputString);
                        }
                    }
                    else
                    {
                        if (parentNode != null)
                        {
                            outputString = parentNode.OuterXml;
                            if (outputString != null && outputString.Length > 0)
                            {
                                traceMethodProcessResults.xml(20, outputString);
                            }
                        }
                    }
                    // owner and uniqueName are cleared because this result spans many objects
                    // rather than one.
                    owner = "";
                    uniqueName = "";
                    break;

                // Stores details for one object. Its Details element is emptied or created,
                // stamped with Refresh_TS and filled with every result row, and the output is the
                // whole object element. An object that is not cached gives null.
                case TaskType.GET_SERVEROBJECTDETAILS:
                    objectType = ((TaskGetServerObjectDetails)task).ObjectType;
                    owner = ((TaskGetServerObjectDetails)task).Owner;
                    uniqueName = ((TaskGetServerObjectDetails)task).UniqueName;

                    getObjectColumnForPlatform(objectType, platformName, out objectSchemaStr,
                                                        out objectNameOrIdColStr);
                                        
                    quote = "\"";
                    objectQuote = "\"";

                    if (owner.IndexOf("\"") >= 0)
                        quote = "'";
                    if (uniqueName.IndexOf("\"") >= 0)
                        objectQuote = "'";

                    xpath =   getConnXPath(connName) + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + objectSchemaStr + "=" + quote + owner + quote +
                                                              " and " + objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";
                    bool bException1 = false;
                    try
                    {
                        newNode = domInstance.SelectSingleNode(xpath);

                    }
                    catch
                    {
                        bException1 = true;
                    }

                    if (newNode != null && !bException1)
                    {
                        XmlNode detailsNode = null;
                        xpath = xpath + "/" + CacheElem.Details;
                        XmlNode tempDetailsnode = domInstance.SelectSingleNode(xpath);
                        XmlElement tempElem = null;
                        if (tempDetailsnode != null)
                        {
                            detailsNode = tempDetailsnode;
                            detailsNode.RemoveAll();
                        }
                        else
                        {
                            tempElem = domInstance.CreateElement(CacheElem.Details.ToString());
                            newNode.AppendChild(tempElem);
                            detailsNode = tempElem;
                        }

                        XmlAttribute refreshAttr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
                        refreshAttr.Value = DiscoveryUtil.getCurrentTimeStamp();
                        detailsNode.Attributes.Append(refreshAttr);
                        foreach (XmlNode node in resultDom.DocumentElement.ChildNodes)
                        {
                            XmlNode impNode = domInstance.ImportNode(node, true);
                            if (impNode != null)
                            {
                                detailsNode.AppendChild(impNode);
                            }
                        }
                        outputString = newNode.OuterXml;
                    }
                    break;
                // Writes the routine text from the result to a new unique file under the selected
                // source folder and records the path in the routine's FileName attribute. The
                // output is that file path. It is null when the routine is not cached, the folder
                // cannot be made or the result holds no source text.
                case TaskType.GET_ROUTINESOURCE:

                    objectType = ((TaskGetRoutineSource)task).ObjectType;

                    owner = ((TaskGetRoutineSource)task).Owner;
                    uniqueName = ((TaskGetRoutineSource)task).UniqueName;

                    getObjectColumnForPlatform(objectType, platformName, out objectSchemaStr,
                                                        out objectNameOrIdColStr);
                    quote = "\"";
                    objectQuote = "\"";

                    if (owner.IndexOf("\"") >= 0)
                        quote = "'";
                    if (uniqueName.IndexOf("\"") >= 0)
                        objectQuote = "'";



                    xpath = getConnXPath(connName) + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + objectSchemaStr + "=" + quote + owner + quote +
                                                            " and " + objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";

                    newNode = domInstance.SelectSingleNode(xpath);
                    if (newNode != null)
                    {
                        XmlAttribute fileNameAttr = newNode.Attributes[CacheElem.FileName.ToString()];
                        if (fileNameAttr == null)
                        {
                            fileNameAttr = domInstance.CreateAttribute(CacheElem.FileName.ToString());
                            newNode.Attributes.Append(fileNameAttr);
                        }
                        // The folders are made for the task's connection name, but the file goes
                        // under routineSourceLocation, which setConn set for the selected
                        // connection.
                        if (!FileUtil.createCacheLocation(true, connName))
                            return null;

                        String extension = "";
                        switch (objectType)
                        {
                            case ObjectType.SP:
                                extension = CacheElem.ProcedureSrcExtn.ToString();
                                break;
                            case ObjectType.UDF:
                                extension = CacheElem.FunctionSrcExtn.ToString();
                                break;
                        }
                        FileStream fs = null;

                        String sourceLocation = routineSourceLocation + "\\" + objectType.ToString() + "S";
                        if (!Directory.Exists(sourceLocation))
                            Directory.CreateDirectory(sourceLocation);

                        String friendlyName = ((TaskGetRoutineSource)task).FriendlyName;
                        // Without a friendly name, the unique name also serves as the base of the
                        // file name.
                        if (StringUtil.bIsStringValid(friendlyName))
                        {
                            FileUtil.createUniqueFileRoutine(sourceLocation, friendlyName, uniqueName, extension, out fs);
                        }
                        else
                        {
                            FileUtil.createUniqueFileRoutine(sourceLocation, uniqueName, uniqueName, extension, out fs);
                        }

                        if (fs != null)
                        {
                            fileNameAttr.Value = fs.Name;
                            StreamWriter sw = new StreamWriter(fs);
                            XmlDocument resultDomSource = new XmlDocument();
                            if (result != null)
                            {
                                resultDomSource.LoadXml(result.GetXml());

                                XmlNode connSourceNode = resultDomSource.SelectSingleNode(xpath);

                                if (platformName == DbPlatformName.OS390)
                                    xpath = "/NewDataSet/" + objectType.ToString() + "/CREATESTMT";
                                else
                                    xpath = "/NewDataSet/" + objectType.ToString() + "/TEXT";

                                connSourceNode = resultDomSource.SelectSingleNode(xpath);

                                if (connSourceNode != null)
                                {
                                    outputString = connSourceNode.InnerText;
                                    sw.Write(outputString);
                                    // outputString first holds the source text for writing; it is
                                    // then replaced by the file path, which is what the caller
                                    // receives.
                                    outputString = fs.Name;
                                }
                            }
                            sw.Close();
                            fs.Close();
                        }
                    }
                    break;
                // Writes a DDL file for a table or view. It returns either the file path or, when
                // the task carries wizard XML, that XML merged with the DDL text.
                case TaskType.GET_DDL:
                    objectType = ((TaskGetDDL)task).ObjectType;
                    owner = ((TaskGetDDL)task).Owner;
                    uniqueName = ((TaskGetDDL)task).UniqueName;
                    // The platform is set to LUW for this case, so the column pair and source path
                    // use LUW names and the event reports LUW.
                    platformName = DbPlatformName.LUW;

                    xmlFromWizard = ((TaskGetDDL)task).XmlFromWizard;


                    getObjectColumnForPlatform(((TaskGetDDL)task).ObjectType, platformName, out objectSchemaStr,
                                                        out objectNameOrIdColStr);
                    // A type with no mapping leaves the column names null, so the case stops here
                    // instead of building an invalid XPath.
                    if (!StringUtil.bIsStringValid(objectSchemaStr) || !StringUtil.bIsStringValid(objectNameOrIdColStr))
                    {
                        return null;
                    }
                    quote = "\"";
                    objectQuote = "\"";

                    if (owner.IndexOf("\"") >= 0)
                        quote = "'";
                    if (uniqueName.IndexOf("\"") >= 0)
                        objectQuote = "'";


                    // Unlike the other cases, this uses connXPath, the selected connection, rather
                    // than the task's connection.
                    xpath = connXPath + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + objectSchemaStr + "=" + quote + owner + quote +
                                                            " and " + objectNameOrIdColStr + "=" + objectQuote + uniqueName + objectQuote + "]";

                    if (domInstance != null)
                    {
                        newNode = domInstance.SelectSingleNode(xpath);

                        if (newNode != null)
                        {
                            XmlAttribute ddlfileNameAttr = newNode.Attributes[CacheElem.DDLFileName.ToString()];
                            if (ddlfileNameAttr == null)
                            {
                                ddlfileNameAttr = domInstance.CreateAttribute(CacheElem.DDLFileName.ToString());
                                newNode.Attributes.Append(ddlfileNameAttr);
                            }
                            if (!FileUtil.createCacheLocation(true, this.connName))
                                return null;

                            string extension = "";

                            // Tables get the ibmdbtbl extension and views ibmdbvw; other types get
                            // none.
                            if (String.Compare(objectType.ToString(),ObjectType.TABLE.ToString(),false) == 0)
                                extension = "ibmdbtbl";
                            else if (String.Compare(objectType.ToString(), ObjectType.VIEW.ToString(), false) == 0)
                                extension = "ibmdbvw";


                            if (StringUtil.bIsStringValid(routineSourceLocation))
                            {
                                String sourceLocation = routineSourceLocation + "\\" + objectType.ToString() +
                                                        "S";
                                if (!Directory.Exists(sourceLocation))
                                    Directory.CreateDirectory(sourceLocation);
                                XmlDocument resultDomSource = new XmlDocument();

                                if (result != null && XmlUtil.bIsValidXml(result.GetXml(), out resultDomSource))
                                {
                                    FileStream fs = null;

                                    if (platformName == DbPlatformName.OS390)
                                        xpath = "/NewDataSet/" + objectType.ToString() + "/CREATESTMT";
                                    else
                                        xpath = "/NewDataSet/DDLOUTPUT/DDLOUTPUT";



                                    XmlNode connSourceNode = resultDomSource.SelectSingleNode(xpath);
                                    if (connSourceNode != null)
                                    {
                                        outputString = connSourceNode.InnerText;
                                        // createUniqueFile builds the file name from the object
                                        // type, not from the object's name, and sets fs to null
                                        // when no file can be made.
                                        FileUtil.createUniqueFile(sourceLocation, objectType,
                                                                extension, out fs);
                                        if (fs != null)
                                        {
                                            ddlfileNameAttr.Value = fs.Name;
                                            // The file always receives the plain DDL text; only
                                            // the returned string differs, being either the merged
                                            // wizard XML or the file path.
                                            string fileContentsInMem = outputString;

                                            if (xmlFromWizard != null && xmlFromWizard.Length > 0)
                                            {
                                                //Add nodes as the total xml from wizard 
                                                string fileContentsFinal = addAdditionalNodesToProcessDDL(xmlFromWizard, fileContentsInMem, objectType);
                                                outputString = fileContentsFinal;
                                            }
                                            else
                                            {
                                                outputString = fs.Name;
                                            }
                                            StreamWriter sw = new StreamWriter(fs);
                                            sw.Write(fileContentsInMem);
                                            sw.Close();
                                            fs.Close();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    break;


                // Stores freshly enumerated instances (0) or the databases of one server (1) in
                // the shared Instances node and returns that node's XML. Other values leave the
                // output empty. If the cache folders cannot be made, the case returns null.
                case TaskType.GET_INSTANCES:

                    int retObjectType = ((TaskGetInstances)task).RetObjectType;

                    string serverName = "";
                    string outString = "";
                    if (retObjectType == 0)
                    {
                        List<DB2EnumInstance> servers = ((TaskGetInstances)task).servers;
                        outString = refreshServers(servers);
                    }
                    else if (retObjectType == 1)
                    {
                        List<DB2EnumDatabase> databases = ((TaskGetInstances)task).databases;

                        serverName = ((TaskGetInstances)task).ServerName;

                        outString = refreshDatabases(serverName, databases);
                    }

                    if (!createCacheLocation(false))
                        return null;
                    outputString = outString;
                    break;


            }

            // Event data is built only when a case produced output. For the many-object details
            // case, owner and uniqueName are empty strings.
            if (outputString != null)
            {
                retVal = new ModelResultEventArgs(outputString,
                                                    owner, uniqueName, objectType,
                                                    connName, platformName);
                traceMethodProcessResults.xml(23, outputString);
            }


            traceMethodProcessResults.exit(24, 0);
            return retVal;




        }

        /// <summary>
        /// Appends the DDL text as DDLCONTENTS, the object type name as DDL_OBJECTTYPE and an
        /// attribute-only copy of the selected connection element to the root of the wizard XML,
        /// then returns the result. Invalid wizard XML is returned unchanged; valid XML without a
        /// root element gives null. Because the copy is shallow, the connection's filters and
        /// cached objects are not included.
        /// </summary>
        public string addAdditionalNodesToProcessDDL(string xmlFromWizard, string ddlContents, ObjectType objectType)
        {
            string retVal = xmlFromWizard;

            XmlDocument wizDOM = new XmlDocument();

            if (XmlUtil.bIsValidXml(xmlFromWizard, out wizDOM))
            {
               if (wizDOM.DocumentElement == null)
                    return null;
               XmlElement contentsElem = wizDOM.CreateElement("DDLCONTENTS");
               // Setting InnerText escapes any markup in the DDL, so the DDL is stored as text and
               // not parsed as XML.
               contentsElem.InnerText = ddlContents;
               wizDOM.DocumentElement.AppendChild(contentsElem);

               XmlElement ObjTypeElem = wizDOM.CreateElement("DDL_OBJECTTYPE");
               ObjTypeElem.InnerText = objectType.ToString();
               wizDOM.DocumentElement.AppendChild(ObjTypeElem);
               /*Now include the connection info to the ddl options dialog, such that Routine transforms/ SQL transforms can use whatever they want to from the connection info
                 */

               String quote = "\"";
               XmlUtil.getXPathFixChar(connName, out quote);
               // The connection comes from this.connName, the one chosen with setConn, not from
               // the object being processed.
               String xPath = commonXpath + "[@DBCONNNAME=" + quote + connName + quote + "]";

               XmlNode node = domInstance.SelectSingleNode(xPath);

               if (node != null)
               {
                   // Shallow import: the connection's attributes reach the dialog, its children do
                   // not.
                   XmlNode tempNode = wizDOM.ImportNode(node, false);
                   if (tempNode != null)
                       wizDOM.DocumentElement.AppendChild(tempNode);
               }
               retVal = wizDOM.OuterXml;
            }
            return retVal;
        }
        
        /// <summary>
        /// Stamps elem with a Refresh_TS of the current time and returns the same element. The
        /// attribute is created by the shared document, so elem must belong to domInstance;
        /// XmlDocument refuses an attribute from another document.
        /// </summary>
        public XmlElement createRefreshTSAttribute(XmlElement elem)
        {            
            XmlAttribute refreshAttr = domInstance.CreateAttribute(CacheElem.Refresh_TS.ToString());
            refreshAttr.Value = DiscoveryUtil.getCurrentTimeStamp();
            elem.Attributes.Append(refreshAttr);
            return elem;
        }

        /// <summary>
        /// Builds clonedDom as a fresh template, with declaration and root attributes, and
        /// deep-copies each child of dom's root into it. dom's own root attributes are not copied.
        /// </summary>
        internal void CloneDom(XmlDocument dom, out XmlDocument clonedDom)
        {
            clonedDom = new XmlDocument();
            createCacheTemplate(ref clonedDom);
            if (dom.DocumentElement != null)
            {
                foreach (XmlNode node in dom.DocumentElement.ChildNodes)
                {
                    XmlNode importNode = clonedDom.ImportNode(node, true);
                    clonedDom.DocumentElement.AppendChild(importNode);
                }
            }
        }
        /// <summary>
        /// Writes a password-free copy of backup_domInstance to userCacheBackup.xml, and its
        /// passwords, encrypted, to passwordsBackup.txt, both in the cache folder. It returns true
        /// only when passwords were written. With no passwords the XML is still saved but the
        /// result is false; with no backup document nothing is written.
        /// </summary>
        internal bool saveBackupToFileSystem()
        {
            bool retval = false;
            try
            {
                String cacheLoc = FileUtil.getDefaultCacheLocation(false);
                if (StringUtil.bIsStringValid(cacheLoc))
                {
                    cacheLoc += "\\userCacheBackup.xml";
                }
                if (StringUtil.bIsStringValid(cacheLoc) && backup_domInstance != null && backup_domInstance.OuterXml != null)
                {
                    String passWordsString = null;
                    XmlDocument xDoc = null;
                    // The copy lets removePasswords strip the passwords for saving while the
                    // backup document in memory keeps them.
                    CloneDom(backup_domInstance, out xDoc);
                    XmlObjectUtil.removePasswords(ref xDoc, out passWordsString);

                    xDoc.Save(cacheLoc);
                    if (passWordsString != null && passWordsString.Length != 0)
                    {
                        string passwordsFileName = FileUtil.getDefaultCacheLocation(false) + "\\passwordsBackup.txt";

                        retval = CryptoHelper.EncryptToFile(passwordsFileName, passWordsString);
                    }
                }
            }
            catch
            {
                retval = false;
            }
            return retval;
        }
        /// <summary>
        /// Saves the cache to cacheLocation, with passwords moved to the encrypted passwords.txt,
        /// and then writes the user options to userOptions.xml. The result reflects only the
        /// password write, so it is false when the cache holds no passwords even though the file
        /// was saved. The options are written even when the cache was not, and errors saving them
        /// go to the caller.
        /// </summary>
        internal bool saveToFileSystem()
        {
            bool retVal = false;

            if (createCacheLocation(false))
            {
                // The cache is written only after InitializeDom has set cacheLocation and when the
                // document has content.
                if (cacheLocation != null && cacheLocation.Length != 0 &&
                    domInstance != null && domInstance.OuterXml != null && domInstance.OuterXml.Length != 0)
                {
                    String passWordsString = null;
                    // Passwords are taken out of a copy before saving so the XML file holds none
                    // while the cache in memory keeps them; they are written, encrypted, to
                    // passwords.txt instead.
                    XmlDocument xDoc = (XmlDocument)domInstance.CloneNode(true);
                    XmlObjectUtil.removePasswords(ref xDoc, out passWordsString);
                    xDoc.Save(cacheLocation);
                    if (passWordsString != null && passWordsString.Length != 0)
                    {
                        string passwordsFileName = FileUtil.getDefaultCacheLocation(false) + "\\passwords.txt";
                        
                        retVal = CryptoHelper.EncryptToFile(passwordsFileName, passWordsString);
                    }
                }
            }

            if (UserSettingsUtil.UserSettingsAsDom != null)
            {
                String userSettingsFileName = FileUtil.getDefaultCacheLocation(false) + "\\userOptions.xml";

                UserSettingsUtil.UserSettingsAsDom.Save(userSettingsFileName);
            }
            return retVal;
        }
        // This function will return all the servers for all cached connections
        public static String getServers()
        {
            String retVal = null;
            String xPath = null;



            try
            {
                XmlDocument dom = domInstance;
                if (domInstance == null)
                    return null;
                // Returns an empty string when no Instances element exists yet, so callers can
                // tell an empty cache from a missing document, which gives null.
                xPath = "/" + CacheElem.DATACONNECTIONS + "/" + CacheElem.Instances;
                XmlNode node = dom.SelectSingleNode(xPath);
                if (node == null)
                    return "";
                retVal = node.OuterXml;

            }
            catch (Exception exception)
            {
                // Errors are shown in a message box, and the method then returns null.
                MessageBox.Show(exception.Message);
            }

            return retVal;


        }

        // Call this function to refresh the server cache and this function will return xml containing that information
        public static String refreshServers(List<IBM.Data.DB2.DB2Enumerator.DB2EnumInstance> serversList)
        {
            String retVal = null;


            String xPath = null;

            try
            {
                XmlDocument dom = domInstance;
                System.Data.DataSet ds = null;


                // Nothing changes when the list is null or empty; the result is then null and the
                // old Instances node stays.
                if (domInstance != null && serversList != null && serversList.Count != 0)
                {
                    // The DataSet's root element is imported whole and found again afterwards at
                    // /DATACONNECTIONS/Instances.
                    ds = DiscoveryUtil.convertInstancesToDataSet(serversList);

                    if (ds != null && ds.Tables.Count != 0)
                    {
                        XmlDocument resultDom = new XmlDocument();

                        if (XmlUtil.bIsValidXml(ds.GetXml(), out resultDom))
                        {
                            if (resultDom.DocumentElement == null)
                                return null;

                            XmlNode node = dom.ImportNode(resultDom.DocumentElement, true);

                            if (node != null)
                            {
                                xPath = "/" + CacheElem.DATACONNECTIONS + "/" + CacheElem.Instances;

                                XmlNode destinationNode = dom.SelectSingleNode(xPath);



                                if (destinationNode == null)
                                {
                                    xPath = "/" + CacheElem.DATACONNECTIONS;
                                    destinationNode = dom.SelectSingleNode(xPath);
                                    // First refresh: the imported node is appended under the cache
                                    // root.
                                    destinationNode.AppendChild(node);
                                }
                                else
                                {

                                    // Otherwise the old Instances node is removed and a copy of
                                    // the new one is appended last. Databases stored earlier under
                                    // those servers by refreshDatabases are lost with the old
                                    // node.
                                    XmlNode destinationParent = destinationNode.ParentNode;
                                    destinationParent.RemoveChild(destinationNode);
                                    destinationParent.AppendChild(node.Clone());
                                }
                                xPath = "/" + CacheElem.DATACONNECTIONS + "/" + CacheElem.Instances;

                                destinationNode = dom.SelectSingleNode(xPath);
                                // LastUpdated is set to the InstanceTypeRefresh name and
                                // Refresh_TS to the current time before the node's XML is
                                // returned.
                                XmlAttribute attr = dom.CreateAttribute(CacheElem.LastUpdated.ToString());
                                attr.Value = CacheElem.InstanceTypeRefresh.ToString();
                                destinationNode.Attributes.Append(attr);
                                attr = dom.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                destinationNode.Attributes.Append(attr);
                                retVal = destinationNode.OuterXml;

                            }

                        }

                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }

            return retVal;

        }


        /// <summary>
        /// Returns the Databases element cached under the server whose ServerName child equals
        /// serverString. It returns null when the server or its databases are not cached, or when
        /// there is no document.
        /// </summary>
        public static String getDatabases(String serverString)
        {
            String retVal = null;


            String xPath = null;

            try
            {

                XmlDocument dom = domInstance;
                if (domInstance == null)
                    return null;

                xPath = "/" + CacheElem.DATACONNECTIONS + "/" + CacheElem.Instances + "/" +
                                CacheElem.DBServer + "[" + CacheElem.ServerName + "='" + serverString + "']";

                XmlNode node = null;

                XmlNode serverNode = dom.SelectSingleNode(xPath);

                if (serverNode != null)
                {
                    String databaseXPath = xPath + "/" + CacheElem.Databases;

                    node = dom.SelectSingleNode(databaseXPath);


                    if (node != null)
                        retVal = node.OuterXml;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }

            return retVal;


        }

        /// <summary>
        /// Replaces or creates the Databases element of one server under Instances, building the
        /// Instances and DBServer elements when they are missing, and returns the new element
        /// stamped with Refresh_TS. A null or empty list, an empty server name or a missing
        /// document gives null and changes nothing.
        /// </summary>
        public static String refreshDatabases(String serverString, List<DB2EnumDatabase> dbsList)
        {
            String retVal = null;


            String xPath = null;
            String xPathParent = null;
            String xPathServers = null;
            XmlAttribute attr = null;

            try
            {
                XmlDocument dom = domInstance;
                if (domInstance == null)
                    return null;
                System.Data.DataSet ds = null;

                if (!StringUtil.bIsStringValid(serverString))
                    return null;

                if (dbsList != null && dbsList.Count != 0)
                {
                    ds = DiscoveryUtil.convertDatabasesToDataSet(dbsList);

                    XmlDocument resultDom = new XmlDocument();

                    if (XmlUtil.bIsValidXml(ds.GetXml(), out resultDom))
                    {
                        if (resultDom.DocumentElement == null)
                            return null;
                        XmlNode node = dom.ImportNode(resultDom.DocumentElement, true);

                        if (node != null)
                        {

                            xPathServers = "/" + CacheElem.DATACONNECTIONS;
                            xPath = "/" + CacheElem.DATACONNECTIONS + "/" + CacheElem.Instances + "/" +
                                            CacheElem.DBServer + "[" + CacheElem.ServerName + "='" + serverString + "']";
                            xPathParent = xPath;
                            xPath = xPath + "/" + CacheElem.Databases;

                            XmlNode destinationNode = dom.SelectSingleNode(xPath);

                            if (destinationNode == null)
                            {


                                destinationNode = dom.SelectSingleNode(xPathParent);

                                if (destinationNode != null)
                                {

                                    // The server is cached but has no databases yet, so the
                                    // imported node is appended to it.
                                    destinationNode.AppendChild(node);

                                }
                                else
                                {

                                    // The server is not cached: Instances is created if needed,
                                    // with LastUpdated set, and then a DBServer element holding a
                                    // ServerName child and the databases is added.
                                    XmlNode instanceNode = dom.SelectSingleNode(xPathServers + "/" + CacheElem.Instances);

                                    if (instanceNode == null)
                                    {
                                        destinationNode = dom.SelectSingleNode(xPathServers);

                                        XmlElement tempElem = dom.CreateElement(CacheElem.Instances.ToString());

                                        XmlAttribute tempAttr = dom.CreateAttribute(CacheElem.LastUpdated.ToString());
                                        tempAttr.InnerText = CacheElem.InstanceTypeRefresh.ToString();
                                        tempElem.Attributes.Append(tempAttr);
                                        destinationNode.AppendChild(tempElem);
                                    }
                                    instanceNode = dom.SelectSingleNode(xPathServers + "/" + CacheElem.Instances);
                                    XmlNode serverNode = dom.CreateElement(CacheElem.DBServer.ToString());
                                    XmlNode servernameNode = dom.CreateElement(CacheElem.ServerName.ToString());
                                    servernameNode.InnerText = serverString;

                                    serverNode.AppendChild(servernameNode);
                                    serverNode.AppendChild(node);
                                    instanceNode.AppendChild(serverNode);
                                }
                            }
                            else if (destinationNode.ParentNode != null)
                            {

                                // An existing Databases element is swapped for a copy of the new
                                // one, placed last among the server's children.
                                XmlNode destinationParent = destinationNode.ParentNode;
                                destinationParent.RemoveChild(destinationNode);
                                destinationParent.AppendChild(node.Clone());
                            }

                            // Looked up again because the element appended may be a clone, not the
                            // node itself.
                            destinationNode = dom.SelectSingleNode(xPath);


                            if (destinationNode != null)
                            {

                                attr = dom.CreateAttribute(CacheElem.Refresh_TS.ToString());
                                attr.Value = DiscoveryUtil.getCurrentTimeStamp();
                                destinationNode.Attributes.Append(attr);
                                retVal = destinationNode.OuterXml;
                            }

                        }
                    }

                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }

            return retVal;

        }

        /// <summary>
        /// Finds cached objects or columns that match the identifiers parsed from contextString. It
        /// searches only connName when that connection is cached, and otherwise every connection.
        /// One identifier goes to DotBracketUtil.getDotInfoObject and two go to getDotInfoColumn;
        /// any other count returns false. dbObjectList is always a new list, and on success it is
        /// sorted with GenericSort on getName.
        /// </summary>
        public bool getDotMatchList(string contextString, string connName,
                        DbObjectType[] objectTypes, out ArrayList dbObjectList)
        {
            bool bRetVal = false;


            dbObjectList = new ArrayList();

            if (!StringUtil.bIsStringValid(contextString))
                return bRetVal;
            ArrayList connections = getAllConnectionNames();

            if (connections == null || connections.Count == 0)
                return bRetVal;

            // A connName that is not cached is ignored, and every connection is searched.
            if (StringUtil.bIsStringValid(connName) &&
            connections.Contains(connName))
            {
                connections = new ArrayList();
                connections.Add(connName);
            }
            // A null list means the text could not be split into identifiers, so no search is
            // made.
            ArrayList userIdentifiers = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(contextString);
            if (userIdentifiers == null)
            {
                return bRetVal;
            }
            switch (userIdentifiers.Count)
            {
                case 1:
                    if (StringUtil.bIsStringValid((String)userIdentifiers[0]))
                        bRetVal = DotBracketUtil.getDotInfoObject((String)userIdentifiers[0], objectTypes, connections, ref dbObjectList);
                    break;
                case 2:
                    if (StringUtil.bIsStringValid((String)userIdentifiers[0]) &&
                        StringUtil.bIsStringValid((String)userIdentifiers[1]))
                        bRetVal = DotBracketUtil.getDotInfoColumn((String)userIdentifiers[0], (String)userIdentifiers[1],
                                                                    objectTypes, connections,
                        ref dbObjectList);
                    break;
                case 0:
                    break;
                case 3: //no support for 3 part name as yet!!
                    break;
                default:
                    break;
            }

            if (bRetVal)
            {
                dbObjectList.Sort(new GenericSort("getName", "DSC"));
            }
            return bRetVal;
        }

        /// <summary>
        /// Follows the same flow as getDotMatchList, but both one and two identifiers go to
        /// getBracketInfoColumn. A single identifier is passed with null as the first part.
        /// </summary>
        public bool getBracketMatchList(string contextString, string connName,
                               RoutineType[] objectTypes, out ArrayList dbObjectList)

        {
            bool bRetVal = false;

            dbObjectList = new ArrayList();

            if (!StringUtil.bIsStringValid(contextString))
                return bRetVal;
            ArrayList connections = getAllConnectionNames();

            if (connections == null || connections.Count == 0)
                return bRetVal;

            if(StringUtil.bIsStringValid(connName) &&
               connections.Contains(connName))
            {
                connections = new ArrayList();
                connections.Add(connName);
            }
            ArrayList userIdentifiers = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(contextString);
            if (userIdentifiers == null)
            {
                return bRetVal;
            }
            switch (userIdentifiers.Count)
            {
                case 1:
                    if (StringUtil.bIsStringValid((String)userIdentifiers[0]))
                        bRetVal = DotBracketUtil.getBracketInfoColumn(null, (String)userIdentifiers[0],
                                                                      objectTypes, connections, ref dbObjectList);
                    break;
                case 2:
                    if (StringUtil.bIsStringValid((String)userIdentifiers[0]) &&
                        StringUtil.bIsStringValid((String)userIdentifiers[1]))
                        bRetVal = DotBracketUtil.getBracketInfoColumn((String)userIdentifiers[0],
                                    (String)userIdentifiers[1], objectTypes, connections, ref dbObjectList);
                    break;
                case 0:
                    break;
                case 3:
                    break;
                default:
                    break;
            }
            if (bRetVal)
            {
                dbObjectList.Sort(new GenericSort("getName", "DSC"));
            }
            return bRetVal;
        }

        /// <summary>
        /// Two or three identifiers are passed to getMatchInfo. With three, all three must be
        /// non-empty, but only the first two are passed on.
        /// </summary>
        public bool getMatchList(string contextString, string connName, 
                               DbObjectType[] objectTypes, out ArrayList dbObjectList)
        {
            bool bRetVal = false;

            dbObjectList = new ArrayList();

            if (!StringUtil.bIsStringValid(contextString))
                return bRetVal;
            ArrayList connections = getAllConnectionNames();

            if (connections == null || connections.Count == 0)
                return bRetVal;

            if(StringUtil.bIsStringValid(connName) &&
               connections.Contains(connName))
            {
                connections = new ArrayList();
                connections.Add(connName);
            }

            ArrayList userIdentifiers = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifiers(contextString);
            if (userIdentifiers == null)
            {
                return bRetVal;
            }
            switch (userIdentifiers.Count)
            {
                case 2:
                    if (StringUtil.bIsStringValid((String)userIdentifiers[0]) &&
                        StringUtil.bIsStringValid((String)userIdentifiers[1]))
                    {
                            bRetVal = DotBracketUtil.getMatchInfo((String)userIdentifiers[0],
                                                                  (String)userIdentifiers[1], objectTypes,
                                                                  connections, ref dbObjectList);
                    }
                    break;
                case 3:
                    if (StringUtil.bIsStringValid((String)userIdentifiers[0]) &&
                        StringUtil.bIsStringValid((String)userIdentifiers[1]) &&
                        StringUtil.bIsStringValid((String)userIdentifiers[2]))
                        bRetVal = DotBracketUtil.getMatchInfo((String)userIdentifiers[0], (String)userIdentifiers[1], 
                                                                objectTypes, connections, ref dbObjectList);
                    break;
                case 0:
                    break;
                case 1:
                    break;
                default:
                    break;
            }
            if (bRetVal)
            {
                dbObjectList.Sort(new GenericSort("getName", "DSC"));
            }
            return bRetVal;
        }

        /// <summary>
        /// Takes the schema and object names separately and cleans each with ParseUserIdentifier.
        /// It returns false when either name is empty before or after cleaning. Otherwise it
        /// searches like the other match methods and sorts the matches on success.
        /// </summary>
        public bool getMatchList(string schemaName, string objectName, string connName,
                                 DbObjectType[] objectTypes, out ArrayList dbObjectList)
        {
            bool bRetVal = false;

            dbObjectList = new ArrayList();



            if (!StringUtil.bIsStringValid(schemaName) || !StringUtil.bIsStringValid(objectName))
                return bRetVal;
            schemaName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(schemaName);
            objectName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ParseUserIdentifier(objectName);

            if (!StringUtil.bIsStringValid(schemaName) || !StringUtil.bIsStringValid(objectName))
                return bRetVal;

            ArrayList connections = getAllConnectionNames();

            if (connections == null || connections.Count == 0)
                return bRetVal;

            if (StringUtil.bIsStringValid(connName) &&
                connections.Contains(connName))
            {
                connections = new ArrayList();
                connections.Add(connName);
            } 
            
            dbObjectList = new ArrayList();
            bRetVal = DotBracketUtil.getMatchInfo(schemaName, objectName, objectTypes, connections,
                                                            ref dbObjectList);

            if (bRetVal)
            {
                dbObjectList.Sort(new GenericSort("getName", "DSC"));
            }
            
            return bRetVal;
        }
    }
}
