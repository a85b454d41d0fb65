using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.VSCache
{
    /// <summary>
    /// The cache behind Model: one XML document, shared by all instances (domInstance), kept in
    /// the user's cache file (userCache.xml), which the object model (db2vmdlx) reads in the same
    /// form. Its root DATACONNECTIONS holds one DATACONNECTION element per Server Explorer
    /// connection: its attributes describe the connection (read back as a DataConn), its connGuid
    /// attribute finds it (the connection's ToolsOptions key or its connection string). It holds
    /// its Filter and the objects read from the server: per folder the object list (an element
    /// named for the object type with an S, e.g. SCHEMAS, holding the list's rows and, as the model's
    /// connections have them, a FILTER; it counts as read once stamped Refresh_TS), per object its
    /// details (DETAILS), objects found by name alone (SPECIALOBJECTS) and routine sources (SOURCE,
    /// also written to a file under server_files).
    /// </summary>
    public class CacheUtil
    {
        public static XmlDocument domInstance;

        private const string ConnGuidAttr = "connGuid";
        private const string DetailsElem = "DETAILS";
        private const string SpecialElem = "SPECIALOBJECTS";
        private const string SourceElem = "SOURCE";
        private const string FilterElem = "Filter";
        private static readonly string[] ModelLists = { "TABLES", "VIEWS", "SPS", "UDFS", "SCHEMAS", "TABLESPACES" };

        private static readonly object saveLock = new object();
        // In test mode the cache lives in memory only and is never saved.
        private static bool testMode;
        // The connection that setConn chose, on which removeVSObject works.
        private XmlElement currentConn;

        private static string RootName
        {
            get { return CacheElem.DATACONNECTIONS.ToString(); }
        }

        private static string ConnElemName
        {
            get { return CacheElem.DATACONNECTION.ToString(); }
        }

        /// <summary>The cache file, or null when the user has no application data folder.</summary>
        private static string CacheFile
        {
            get { return FileUtil.getDefaultCacheLocation(true); }
        }

        #region initialization and saving
        /// <summary>
        /// Loads the cache file into domInstance; a missing or unreadable file gives an empty
        /// cache.
        /// </summary>
        public bool InitializeDom()
        {
            testMode = false;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                string file = CacheFile;
                if (file != null && File.Exists(file))
                {
                    doc.Load(file);
                    // The passwords the save took out, back in, as the object model loads the file
                    // (its save writes the passwords of the model's own connections too).
                    string passwords;
                    if (CryptoHelper.DecryptFromFile(FileUtil.getDefaultCacheLocation(false) + "\\" + PathConstants.PasswordsFile, out passwords))
                    {
                        db2vcxml.XmlObjectUtil.setPasswords(passwords, ref doc);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCache).TraceError, "VS cache not read: " + e.Message);
                doc = new XmlDocument();
                doc.XmlResolver = null;
            }
            if (doc.DocumentElement == null || doc.DocumentElement.Name != RootName)
            {
                doc.RemoveAll();
                doc.AppendChild(doc.CreateElement(RootName));
            }
            domInstance = doc;
            return true;
        }

        /// <summary>
        /// An empty cache in memory, neither read from nor saved to the user's file.
        /// </summary>
        public bool InitializeDomTestMode()
        {
            testMode = true;
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.AppendChild(doc.CreateElement(RootName));
            domInstance = doc;
            return true;
        }

        /// <summary>
        /// Loads the user options (userOptions.xml) into UserSettingsUtil; a new user's are made
        /// by the object model (db2vmdlx) from the registration template, as it does when it loads
        /// (a model of its own: the master model loads the cache when first asked for, with the
        /// connections Server Explorer has opened by then).
        /// </summary>
        public static bool InitializeUserSettings()
        {
            try
            {
                string file = FileUtil.getDefaultUserSettingsFile();
                if (file == null || !File.Exists(file))
                {
                    new IBM.Data.Tools.db2vmdlx.Model().Initialize();
                    return UserSettingsUtil.UserSettingsAsDom.DocumentElement != null;
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
                UserSettingsUtil.UserSettingsAsDom = doc;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the cache on a thread of its own; the process ends only when the file is written.
        /// </summary>
        public bool saveToFileSystem()
        {
            if (testMode || domInstance == null)
            {
                return false;
            }
            Thread saver = new Thread(() => saveToFileSystemSync());
            saver.Start();
            return true;
        }

        /// <summary>
        /// Saves the cache now as the object model (db2vmdlx) saves it and loads it back: without
        /// the passwords of its connections, which go, encrypted, to their own file beside it.
        /// </summary>
        public bool saveToFileSystemSync()
        {
            if (testMode || domInstance == null)
            {
                return false;
            }
            lock (saveLock)
            {
                try
                {
                    if (!FileUtil.createCacheLocation(false, null))
                    {
                        return false;
                    }
                    XmlDocument copy = (XmlDocument)domInstance.CloneNode(true);
                    string passwords;
                    db2vcxml.XmlObjectUtil.removePasswords(ref copy, out passwords);
                    copy.Save(CacheFile);
                    return CryptoHelper.EncryptToFile(FileUtil.getDefaultCacheLocation(false) + "\\" + PathConstants.PasswordsFile, passwords);
                }
                catch (Exception e)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCache).TraceError, "VS cache not saved: " + e.Message);
                    return false;
                }
            }
        }

        public void removeCache()
        {
            XmlElement root = domInstance.DocumentElement;
            root.RemoveAll();
            currentConn = null;
        }
        #endregion

        #region connections
        /// <summary>
        /// Server Explorer's connections: those with a connGuid (the file also holds the object
        /// model's own connections, which have none).
        /// </summary>
        private IEnumerable<XmlElement> connections()
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlNode node in domInstance.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == ConnElemName && element.HasAttribute(ConnGuidAttr))
                {
                    list.Add(element);
                }
            }
            return list;
        }

        private XmlElement connection(string connGuid)
        {
            foreach (XmlElement conn in connections())
            {
                if (conn.GetAttribute(ConnGuidAttr) == connGuid)
                {
                    return conn;
                }
            }
            return null;
        }

        private XmlElement connectionByName(string connName)
        {
            foreach (XmlElement conn in connections())
            {
                if (conn.GetAttribute(CacheElem.DBCONNNAME.ToString()) == connName)
                {
                    return conn;
                }
            }
            return null;
        }

        /// <summary>
        /// The connection's description: its element without what it holds, but for a z/OS
        /// connection's options (OS390OPTIONS), which its scripts run with.
        /// </summary>
        private static string description(XmlElement conn)
        {
            if (conn == null)
            {
                return null;
            }
            XmlNode desc = conn.CloneNode(false);
            XmlElement options = child(conn, Options390.OS390OPTIONS.ToString());
            if (options != null)
            {
                desc.AppendChild(options.CloneNode(true));
            }
            return desc.OuterXml;
        }

        private static XmlElement child(XmlElement parent, string name)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement && node.Name == name)
                {
                    return (XmlElement)node;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the connection, or describes it anew (with its filter) when it is there already;
        /// gives its DATACONNECTION element as XML.
        /// </summary>
        public string vsAddConnection(string connGuid, ModelConn modelConn, FilterInfo filterInfo)
        {
            XmlElement conn = connection(connGuid);
            if (conn == null)
            {
                conn = domInstance.CreateElement(ConnElemName);
                domInstance.DocumentElement.AppendChild(conn);
            }
            conn.Attributes.RemoveAll();
            conn.SetAttribute(ConnGuidAttr, connGuid);
            XmlNode node = conn;
            db2vcxml.XmlObjectUtil.setNodeFromModelConn(domInstance, modelConn, ref node);

            XmlElement filter = child(conn, FilterElem);
            if (filter != null)
            {
                conn.RemoveChild(filter);
            }
            XmlDocument filterDoc = Utilities.Common.XmlObjectUtil.CreateXmlDocument(filterInfo);
            conn.PrependChild(domInstance.ImportNode(filterDoc.DocumentElement, true));
            // The object model's lists, each with its FILTER, as its own connections have them:
            // the model keeps what it reads (a procedure's source among it) only in a list there.
            foreach (string list in ModelLists)
            {
                if (child(conn, list) == null)
                {
                    XmlNode filterNode = domInstance.CreateElement(CacheElem.FILTER.ToString());
                    db2vcxml.XmlObjectUtil.setNodeFromFilter(domInstance, new Filter(), ref filterNode);
                    conn.AppendChild(domInstance.CreateElement(list)).AppendChild(filterNode);
                }
            }
            // A z/OS connection's options, from the user's defaults, as the model's own z/OS
            // connections are made with them.
            if (modelConn.PlatformName == DbPlatformName.OS390 && child(conn, Options390.OS390OPTIONS.ToString()) == null)
            {
                XmlDocument options = new XmlDocument();
                options.LoadXml(new BravoZa.OS390Settings().ToXML(false));
                conn.AppendChild(domInstance.ImportNode(options.DocumentElement, true));
            }
            return description(conn);
        }

        /// <summary>
        /// Makes the named connection the one removeVSObject works on, and gives its description.
        /// </summary>
        public void setConn(string connName, out ModelConn modelConn)
        {
            modelConn = null;
            currentConn = connectionByName(connName);
            if (currentConn != null)
            {
                modelConn = db2vcxml.XmlObjectUtil.setModelConnFromNode(currentConn);
            }
        }

        public string getVSConnectionInfoString(string connGuid)
        {
            return description(connection(connGuid));
        }

        public string getConnectionInfoString(string connName)
        {
            return description(connectionByName(connName));
        }

        public string getVSFilterInfo(string connGuid)
        {
            XmlElement conn = connection(connGuid);
            XmlElement filter = conn == null ? null : child(conn, FilterElem);
            return filter == null ? null : filter.OuterXml;
        }

        public string getVSConnStr(string connGuid)
        {
            XmlElement conn = connection(connGuid);
            return conn == null ? null : conn.GetAttribute(CacheElem.DBCONNSTRING.ToString());
        }

        public string getVSConnStrFromConnName(string connName)
        {
            XmlElement conn = connectionByName(connName);
            return conn == null ? null : conn.GetAttribute(CacheElem.DBCONNSTRING.ToString());
        }

        /// <summary>The connection's element, found by its key or its connection string.</summary>
        public XmlNode getConnectionNode(string connStr)
        {
            XmlElement conn = connection(connStr);
            if (conn == null)
            {
                foreach (XmlElement candidate in connections())
                {
                    if (candidate.GetAttribute(CacheElem.DBCONNSTRING.ToString()) == connStr)
                    {
                        return candidate;
                    }
                }
            }
            return conn;
        }

        /// <summary>Keeps the connection string the connection was opened with.</summary>
        public void fixVSconnectionStringHack(string orgConnStr, string connGuid)
        {
            XmlElement conn = connection(connGuid);
            if (conn != null)
            {
                conn.SetAttribute(CacheElem.DBCONNSTRING.ToString(), orgConnStr);
            }
        }

        public void removeVSConnection(string connGuid)
        {
            XmlElement conn = connection(connGuid);
            if (conn != null)
            {
                if (conn == currentConn)
                {
                    currentConn = null;
                }
                conn.ParentNode.RemoveChild(conn);
            }
        }

        public void renameVSConnection(string connGuid, string newConnName)
        {
            XmlElement conn = connection(connGuid);
            if (conn != null)
            {
                conn.SetAttribute(CacheElem.DBCONNNAME.ToString(), newConnName);
            }
        }

        /// <summary>Drops the connections with no key or no name.</summary>
        public void removeVSConnectionGoneBad()
        {
            foreach (XmlElement conn in connections())
            {
                if (conn.GetAttribute(ConnGuidAttr).Length == 0 || !conn.HasAttribute(CacheElem.DBCONNNAME.ToString()))
                {
                    conn.ParentNode.RemoveChild(conn);
                }
            }
        }

        public List<string> getAllConnGuids()
        {
            List<string> list = new List<string>();
            foreach (XmlElement conn in connections())
            {
                list.Add(conn.GetAttribute(ConnGuidAttr));
            }
            return list;
        }

        public List<string> getAllVSConnectionNames()
        {
            List<string> list = new List<string>();
            foreach (XmlElement conn in connections())
            {
                list.Add(conn.GetAttribute(CacheElem.DBCONNNAME.ToString()));
            }
            return list;
        }

        public List<string> getAllConnStrings()
        {
            List<string> list = new List<string>();
            foreach (XmlElement conn in connections())
            {
                list.Add(conn.GetAttribute(CacheElem.DBCONNSTRING.ToString()));
            }
            return list;
        }

        public ArrayList getAllModelConns()
        {
            ArrayList list = new ArrayList();
            foreach (XmlElement conn in connections())
            {
                list.Add(db2vcxml.XmlObjectUtil.setModelConnFromNode(conn));
            }
            return list;
        }
        #endregion

        #region server objects
        /// <summary>
        /// The element of the connection with that name and those attribute values, made when
        /// create is set; null when the connection is not in the cache.
        /// </summary>
        private XmlElement entry(string connGuid, string name, bool create, params string[] attributes)
        {
            XmlElement conn = connection(connGuid);
            return conn == null ? null : entry(conn, name, create, attributes);
        }

        private XmlElement entry(XmlElement conn, string name, bool create, params string[] attributes)
        {
            foreach (XmlNode node in conn.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null || element.Name != name)
                {
                    continue;
                }
                bool match = true;
                for (int i = 0; i + 1 < attributes.Length && match; i += 2)
                {
                    match = element.GetAttribute(attributes[i]) == (attributes[i + 1] ?? "");
                }
                if (match)
                {
                    return element;
                }
            }
            if (!create)
            {
                return null;
            }
            XmlElement made = domInstance.CreateElement(name);
            for (int i = 0; i + 1 < attributes.Length; i += 2)
            {
                made.SetAttribute(attributes[i], attributes[i + 1] ?? "");
            }
            conn.AppendChild(made);
            return made;
        }

        private static string key(string name)
        {
            return name == null ? "" : name.Trim();
        }

        /// <summary>The rows of a cached data set whose two columns hold those values.</summary>
        private static DataSet rowsOf(string xmlStr, string schemaColumn, string schemaName, string nameColumn, string uniqueName)
        {
            DataTable table = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
            if (table == null || !table.Columns.Contains(schemaColumn) || !table.Columns.Contains(nameColumn))
            {
                return null;
            }
            DataTable rows = table.Clone();
            foreach (DataRow row in table.Rows)
            {
                if (key(row[schemaColumn].ToString()) == key(schemaName) && key(row[nameColumn].ToString()) == key(uniqueName))
                {
                    rows.ImportRow(row);
                }
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(rows);
            return ds;
        }

        /// <summary>
        /// The connection's list of objects of that type: the element named for the type with an S
        /// (SCHEMAS for SCHEMA), holding the list's rows, where the object model looks for them.
        /// </summary>
        private XmlElement objectList(XmlElement conn, string vsCacheElemStr, bool create)
        {
            XmlElement objects = conn == null ? null : entry(conn, vsCacheElemStr + "S", create);
            // A list is read once it has its time stamp; until then (as the connection's template
            // made it) it holds nothing.
            return create || objects == null || objects.HasAttribute(CacheElem.Refresh_TS.ToString()) ? objects : null;
        }

        /// <summary>The list's rows: its elements but its FILTER.</summary>
        private static List<XmlElement> rows(XmlElement objects)
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlNode node in objects.ChildNodes)
            {
                if (node is XmlElement && node.Name != CacheElem.FILTER.ToString())
                {
                    list.Add((XmlElement)node);
                }
            }
            return list;
        }

        /// <summary>The list's rows as a data set's XML.</summary>
        private static string rowsXml(XmlElement objects)
        {
            string xml = "";
            foreach (XmlElement row in rows(objects))
            {
                xml += row.OuterXml;
            }
            return "<NewDataSet>" + xml + "</NewDataSet>";
        }

        /// <summary>
        /// Puts the rows of a data set's XML in the list, in place of those it held (its FILTER
        /// stays), and stamps the list with the time it was read, as the object model does.
        /// </summary>
        private static void setRows(XmlElement objects, string xmlStr)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlStr);
            foreach (XmlElement row in rows(objects))
            {
                objects.RemoveChild(row);
            }
            foreach (XmlNode row in doc.DocumentElement.ChildNodes)
            {
                objects.AppendChild(objects.OwnerDocument.ImportNode(row, true));
            }
            objects.SetAttribute(CacheElem.Refresh_TS.ToString(), DiscoveryUtil.getCurrentTimeStamp());
        }

        public string setServerObjects(string vsCacheElemStr, string xmlStr, string connGuid)
        {
            XmlElement objects = objectList(connection(connGuid), vsCacheElemStr, true);
            if (objects == null)
            {
                return null;
            }
            // As the object model does, a routine list read anew (the refresh after a save among
            // them) drops the sources kept for the old list, and their files: each is read again.
            XmlElement source;
            while ((source = entry((XmlElement)objects.ParentNode, SourceElem, false, "type", vsCacheElemStr)) != null)
            {
                if (File.Exists(source.GetAttribute("file")))
                {
                    File.Delete(source.GetAttribute("file"));
                }
                source.ParentNode.RemoveChild(source);
            }
            setRows(objects, xmlStr);
            return xmlStr;
        }

        public string getServerObjects(string vsCacheElemStr, string connGuid)
        {
            XmlElement conn = connection(connGuid);
            XmlElement objects = objectList(conn, vsCacheElemStr, false);
            if (objects == null && conn != null && conn.SelectSingleNode(SpecialElem + "[@type='" + vsCacheElemStr + "']") != null)
            {
                // Objects kept one by one under their names (the web services the add-in
                // deployed): their definitions, under one root.
                string all = "";
                foreach (XmlNode special in conn.SelectNodes(SpecialElem + "[@type='" + vsCacheElemStr + "']"))
                {
                    all += special.InnerText;
                }
                return "<" + vsCacheElemStr + "S>" + all + "</" + vsCacheElemStr + "S>";
            }
            return objects == null ? null : rowsXml(objects);
        }

        /// <summary>The list row of one object, as a data set's XML.</summary>
        public string getVSServerObject(VSDbProviderObjectBase folder, string schemaName, string uniqueName, string connGuid)
        {
            string xmlStr = getServerObjects(folder.VSCacheElementStr, connGuid);
            if (xmlStr == null || xmlStr.Length == 0)
            {
                return null;
            }
            DataSet ds = rowsOf(xmlStr, folder.SchemaColumnName, schemaName, folder.NameColumnName, uniqueName);
            return ds == null || ds.Tables[0].Rows.Count == 0 ? null : ds.GetXml();
        }

        public string setServerObjectDetails(VSDbProviderObjectBase folder, string owner, string uniqueName, string xmlStr, string connGuid)
        {
            XmlElement details = entry(connGuid, DetailsElem, true, "type", folder.VSCacheElementStr,
                "column", folder.VSCacheElementColumnStr, "schema", key(owner), "name", key(uniqueName));
            if (details == null)
            {
                return null;
            }
            details.InnerText = xmlStr;
            return xmlStr;
        }

        /// <summary>
        /// The details of all the folder's objects: kept per object, by the folder's schema and
        /// name columns.
        /// </summary>
        public void setServerObjectDetails(VSDbProviderObjectBase folder, string xmlStr, string connGuid)
        {
            DataTable table = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
            if (table == null || !table.Columns.Contains(folder.SchemaColumnName) || !table.Columns.Contains(folder.NameColumnName))
            {
                return;
            }
            Dictionary<string, DataTable> perObject = new Dictionary<string, DataTable>();
            foreach (DataRow row in table.Rows)
            {
                string owner = key(row[folder.SchemaColumnName].ToString());
                string name = key(row[folder.NameColumnName].ToString());
                DataTable rows;
                if (!perObject.TryGetValue(owner + "\n" + name, out rows))
                {
                    rows = table.Clone();
                    perObject.Add(owner + "\n" + name, rows);
                }
                rows.ImportRow(row);
            }
            foreach (KeyValuePair<string, DataTable> pair in perObject)
            {
                string[] names = pair.Key.Split('\n');
                DataSet ds = new DataSet();
                ds.Tables.Add(pair.Value);
                setServerObjectDetails(folder, names[0], names[1], ds.GetXml(), connGuid);
            }
        }

        public string getVSServerObjectDetails(VSDbProviderObjectBase folder, string owner, string uniqueName, string connGuid)
        {
            XmlElement details = entry(connGuid, DetailsElem, false, "type", folder.VSCacheElementStr,
                "column", folder.VSCacheElementColumnStr, "schema", key(owner), "name", key(uniqueName));
            return details == null ? null : details.InnerText;
        }

        /// <summary>
        /// Takes the object out of the list and drops its details, in the connection setConn
        /// chose.
        /// </summary>
        public void removeVSObject(string owner, string uniqueName, VSDbProviderObjectBase folder)
        {
            if (currentConn == null)
            {
                return;
            }
            XmlElement objects = objectList(currentConn, folder.VSCacheElementStr, false);
            if (objects != null)
            {
                DataTable table = VSProviderUtil.GetVSDataTableFromXmlStr(rowsXml(objects));
                if (table != null && table.Columns.Contains(folder.SchemaColumnName) && table.Columns.Contains(folder.NameColumnName))
                {
                    for (int i = table.Rows.Count - 1; i >= 0; i--)
                    {
                        DataRow row = table.Rows[i];
                        if (key(row[folder.SchemaColumnName].ToString()) == key(owner) && key(row[folder.NameColumnName].ToString()) == key(uniqueName))
                        {
                            table.Rows.RemoveAt(i);
                        }
                    }
                    if (table.DataSet == null)
                    {
                        new DataSet().Tables.Add(table);
                    }
                    setRows(objects, table.DataSet.GetXml());
                }
            }
            List<XmlNode> children = new List<XmlNode>();
            foreach (XmlNode node in currentConn.ChildNodes)
            {
                children.Add(node);
            }
            foreach (XmlNode node in children)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == DetailsElem && element.GetAttribute("type") == folder.VSCacheElementStr
                    && element.GetAttribute("schema") == key(owner) && element.GetAttribute("name") == key(uniqueName))
                {
                    currentConn.RemoveChild(element);
                }
            }
        }

        public string setSpecialServerObjects(string vsCacheElemStr, string xmlStr, string connGuid)
        {
            // The object's name is its root's (a web service's definition: WEB_SERVICE name="...").
            XmlDocument definition = new XmlDocument();
            definition.LoadXml(xmlStr);
            string name = definition.DocumentElement.GetAttribute("name");
            XmlElement special = entry(connGuid, SpecialElem, true, "type", vsCacheElemStr, "name", key(name));
            if (special == null)
            {
                return null;
            }
            special.InnerText = xmlStr;
            return xmlStr;
        }

        public string getVSSpecialServerObject(VSDbProviderObjectBase folder, string objectName, string connGuid)
        {
            XmlElement special = entry(connGuid, SpecialElem, false, "type", folder.VSCacheElementStr, "name", key(objectName));
            return special == null ? null : special.InnerText;
        }

        public void removeVSSpecialObject(VSDbProviderObjectBase folder, string objectName, string connGuid)
        {
            XmlElement special = entry(connGuid, SpecialElem, false, "type", folder.VSCacheElementStr, "name", key(objectName));
            if (special != null)
            {
                special.ParentNode.RemoveChild(special);
            }
        }
        #endregion

        #region routines
        /// <summary>
        /// The source the data set holds (its first value), kept in the cache and written to a
        /// file in the connection's server_files folder; gives the file's name, as the provider's
        /// callers and the debug engine read it (the source itself when no file was written).
        /// </summary>
        public string writeVSSourceToFile(DataSet ds, VSDbProviderObjectBase folder, string owner, string uniqueName, string friendlyName, string connGuid)
        {
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Columns.Count == 0)
            {
                return null;
            }
            string source = ds.Tables[0].Rows[0][0].ToString();
            XmlElement entryElem = entry(connGuid, SourceElem, true, "type", folder.VSCacheElementStr,
                "schema", key(owner), "name", key(uniqueName), "friendly", key(friendlyName));
            if (entryElem == null)
            {
                return source;
            }
            entryElem.InnerText = source;
            string connName = folder.VsConnectionInst.DataConn.ConnectionName;
            if (!testMode && FileUtil.createCacheLocation(true, connName))
            {
                string folderName = connName;
                FileUtil.fixNameToFileFriendly(ref folderName);
                string location = FileUtil.getDefaultCacheLocation(false) + "\\" + PathConstants.ServerFilesFolder + "\\" + folderName;
                FileStream file;
                FileUtil.createUniqueFileRoutine(location, key(owner) + "." + key(friendlyName), key(uniqueName), folder.SourceFileExtension, out file);
                if (file != null)
                {
                    using (StreamWriter writer = new StreamWriter(file))
                    {
                        writer.Write(source);
                    }
                    entryElem.SetAttribute("file", file.Name);
                    return file.Name;
                }
            }
            return source;
        }

        public string getVSRoutineSource(VSDbProviderObjectBase folder, string owner, string uniqueName, string friendlyName, string connGuid)
        {
            XmlElement entryElem = entry(connGuid, SourceElem, false, "type", folder.VSCacheElementStr,
                "schema", key(owner), "name", key(uniqueName), "friendly", key(friendlyName));
            if (entryElem != null && File.Exists(entryElem.GetAttribute("file")))
            {
                return entryElem.GetAttribute("file");
            }
            return entryElem == null ? null : entryElem.InnerText;
        }

        /// <summary>
        /// The specific name of the routine of that schema and name (with that many parameters,
        /// when the list tells them), from the folder's cached list.
        /// </summary>
        public string getVSSpcName(VSDbProviderObjectBase folder, string owner, string friendlyName, int noOfParams, string connGuid)
        {
            DataTable table = routines(folder, connGuid);
            string nameColumn = routineNameColumn(table, folder);
            if (table == null || nameColumn == null)
            {
                return null;
            }
            foreach (DataRow row in table.Rows)
            {
                if (key(row[folder.SchemaColumnName].ToString()) == key(owner) && key(row[nameColumn].ToString()) == key(friendlyName)
                    && (!table.Columns.Contains(CacheElem.PARM_COUNT.ToString()) || key(row[CacheElem.PARM_COUNT.ToString()].ToString()) == noOfParams.ToString()))
                {
                    return key(row[folder.NameColumnName].ToString());
                }
            }
            return null;
        }

        public string getVSSpcName(VSDbProviderObjectBase folder, string owner, string friendlyName, string connGuid)
        {
            DataTable table = routines(folder, connGuid);
            string nameColumn = routineNameColumn(table, folder);
            if (table == null || nameColumn == null)
            {
                return null;
            }
            foreach (DataRow row in table.Rows)
            {
                if (key(row[folder.SchemaColumnName].ToString()) == key(owner) && key(row[nameColumn].ToString()) == key(friendlyName))
                {
                    return key(row[folder.NameColumnName].ToString());
                }
            }
            return null;
        }

        public string getVSFriendlyName(VSDbProviderObjectBase folder, string owner, string spcName, string connGuid)
        {
            DataTable table = routines(folder, connGuid);
            string nameColumn = routineNameColumn(table, folder);
            if (table == null || nameColumn == null)
            {
                return null;
            }
            foreach (DataRow row in table.Rows)
            {
                if (key(row[folder.SchemaColumnName].ToString()) == key(owner) && key(row[folder.NameColumnName].ToString()) == key(spcName))
                {
                    return key(row[nameColumn].ToString());
                }
            }
            return null;
        }

        /// <summary>The schema of the routine with that specific name, among the cached routines.</summary>
        public string getSchemaFromSpcName(string specificName, string connGuid)
        {
            foreach (string type in new string[] { db2vcxml.ObjectType.SP.ToString(), db2vcxml.ObjectType.UDF.ToString() })
            {
                string xmlStr = getServerObjects(type, connGuid);
                if (xmlStr == null)
                {
                    continue;
                }
                DataTable table = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
                if (table == null || !table.Columns.Contains(CacheElem.SPECIFICNAME.ToString()))
                {
                    continue;
                }
                string schemaColumn = table.Columns.Contains(CacheElem.PROCSCHEMA.ToString()) ? CacheElem.PROCSCHEMA.ToString()
                    : table.Columns.Contains(CacheElem.FUNCSCHEMA.ToString()) ? CacheElem.FUNCSCHEMA.ToString() : null;
                if (schemaColumn == null)
                {
                    continue;
                }
                foreach (DataRow row in table.Rows)
                {
                    if (key(row[CacheElem.SPECIFICNAME.ToString()].ToString()) == key(specificName))
                    {
                        return key(row[schemaColumn].ToString());
                    }
                }
            }
            return null;
        }

        private DataTable routines(VSDbProviderObjectBase folder, string connGuid)
        {
            string xmlStr = getServerObjects(folder.VSCacheElementStr, connGuid);
            if (xmlStr == null || xmlStr.Length == 0)
            {
                return null;
            }
            DataTable table = VSProviderUtil.GetVSDataTableFromXmlStr(xmlStr);
            if (table == null || !table.Columns.Contains(folder.SchemaColumnName) || !table.Columns.Contains(folder.NameColumnName))
            {
                return null;
            }
            return table;
        }

        /// <summary>The column of a routine list that holds the routine's name (PROCNAME or FUNCNAME).</summary>
        private static string routineNameColumn(DataTable table, VSDbProviderObjectBase folder)
        {
            if (table == null)
            {
                return null;
            }
            if (table.Columns.Contains(CacheElem.PROCNAME.ToString()))
            {
                return CacheElem.PROCNAME.ToString();
            }
            if (table.Columns.Contains(CacheElem.FUNCNAME.ToString()))
            {
                return CacheElem.FUNCNAME.ToString();
            }
            return null;
        }
        #endregion

        #region name completion
        /// <summary>
        /// The cached objects of those types whose schema and name start as given (case does not
        /// matter; an empty schema matches every schema): each a copy of its list row, as the
        /// object model's match lists give it (the callers read its TABSCHEMA, TABNAME, ...).
        /// </summary>
        public bool getVSMatchList(string schemaName, string objectName, string connGuid, DbObjectType[] objectTypes, FormatFlags flags, out ArrayList dbObjectList)
        {
            dbObjectList = new ArrayList();
            XmlElement conn = connection(connGuid);
            if (conn == null || objectTypes == null)
            {
                return false;
            }
            foreach (DbObjectType type in objectTypes)
            {
                XmlElement objects = objectList(conn, type.ToString(), false);
                if (objects == null)
                {
                    continue;
                }
                foreach (XmlElement row in rows(objects))
                {
                    XmlNodeList values = row.SelectNodes("*");
                    if (values.Count < 2)
                    {
                        continue;
                    }
                    string schema = key(values[0].InnerText);
                    string name = key(values[1].InnerText);
                    if (startsWith(schema, schemaName) && startsWith(name, objectName))
                    {
                        dbObjectList.Add(new DbObject(row.CloneNode(true), name));
                    }
                }
            }
            return dbObjectList.Count != 0;
        }

        /// <summary>
        /// As the object model's dot match, the names parsed by the connection's format flags: for
        /// "schema" the schema's objects, for "schema.name" those of the schema that start so.
        /// </summary>
        public bool getVSDotMatchList(string contextStr, string connGuid, DbObjectType[] objectTypes, FormatFlags flags, out ArrayList dbObjectList)
        {
            dbObjectList = new ArrayList();
            ArrayList parts = SQLIdentifierFormatter.ParseUserIdentifiers(contextStr, flags);
            if (parts == null || parts.Count == 0)
            {
                return false;
            }
            string schema = (string)parts[0];
            string name = parts.Count > 1 ? (string)parts[1] : "";
            return getVSMatchList(schema, name, connGuid, objectTypes, flags, out dbObjectList);
        }

        /// <summary>
        /// The cached routines of those types (in the named connection) whose name starts as the
        /// context ("name" or "schema.name") says.
        /// </summary>
        public bool getBracketMatchList(string contextStr, string connName, RoutineType[] objectTypes, FormatFlags formatFlags, out ArrayList dbObjectList)
        {
            dbObjectList = new ArrayList();
            XmlElement conn = connectionByName(connName);
            if (conn == null || objectTypes == null || contextStr == null || contextStr.Length == 0)
            {
                return false;
            }
            string[] parts = contextStr.Split('.');
            string schema = parts.Length > 1 ? parts[parts.Length - 2] : "";
            string name = parts[parts.Length - 1];
            List<DbObjectType> types = new List<DbObjectType>();
            foreach (RoutineType type in objectTypes)
            {
                if (type == RoutineType.SP)
                {
                    types.Add(DbObjectType.SP);
                }
                else if (type == RoutineType.UDF)
                {
                    types.Add(DbObjectType.UDF);
                }
            }
            return getVSMatchList(schema, name, conn.GetAttribute(ConnGuidAttr), types.ToArray(), formatFlags, out dbObjectList);
        }

        private static bool startsWith(string value, string start)
        {
            return start == null || start.Length == 0 || value.StartsWith(start, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
