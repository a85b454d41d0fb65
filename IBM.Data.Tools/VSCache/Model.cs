/*
 * Keeps an XML document cache of connections and their server objects and fronts it with one
 * shared Model object. createMaster builds that object lazily and calls Initialize so the cache
 * loads. Every instance reads and writes the static document held by CacheUtil.domInstance. Most
 * public methods reject null or empty arguments with ArgumentException, take the connection GUID
 * from the folder's connection and forward the call to CacheUtil. The match-list methods also have
 * the connection's table and view folders read their lists and column details around the cache
 * lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Extension.Common;


namespace IBM.Data.Tools.VSCache
{
    public class Model
    {
        #region Member Variables
        /// <summary>
        /// The instance that createMaster hands out; it is built on the first call and replaced
        /// whenever the shared document has no content.
        /// </summary>
        private static Model masterInstance;
        /// <summary>
        /// Every cache read and write goes through this helper. The document it loads is static,
        /// though, so it is shared by all Model instances rather than owned by this one.
        /// </summary>
        private CacheUtil cacheUtil;
        #endregion

        #region DomInstance Accesor

        /// <summary>
        /// Returns the static CacheUtil.domInstance, not per-instance state. A Model that
        /// createMaster has replaced still sees the same document as the new master.
        /// </summary>
        public XmlDocument DomInstance
        {
            get
            {
                return CacheUtil.domInstance;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Private, so instances come only from createMaster. The constructor only builds the
        /// helper and loads nothing; Initialize must run before the document has content.
        /// </summary>
        private Model()
        {
            cacheUtil = new CacheUtil();
        }
        #endregion

        #region cache manager
        /// <summary>
        /// A new master is built in two cases: no master exists yet, or the existing master's
        /// document has an empty InnerXml. In both cases Initialize runs at once, and its bool
        /// result is not checked here.
        /// </summary>
        public static Model createMaster()
        {
            if (masterInstance == null)
            {
                masterInstance = new Model();
                masterInstance.Initialize();
            }
            else if (masterInstance.DomInstance.InnerXml.Length == 0)
            {
                // A master whose document is empty is thrown away and rebuilt, not reloaded in
                // place, so callers holding the old reference keep a separate CacheUtil.
                masterInstance = new Model();
                masterInstance.Initialize();
            }
            return masterInstance;
        }

        /// <summary>
        /// Loads the document through CacheUtil.InitializeDom and returns that call's success flag
        /// unchanged.
        /// </summary>
        public bool Initialize()
        {
            return cacheUtil.InitializeDom();
        }

        /// <summary>
        /// Same as Initialize, but through the helper's test-mode loader.
        /// </summary>
        public bool InitializeTestMode()
        {
            return cacheUtil.InitializeDomTestMode();
        }

        /// <summary>
        /// The returned flag comes from the Initialize call made here on the master. createMaster
        /// may already have run Initialize once when it had to build a new master.
        /// </summary>
        public static bool InitializeModel()
        {
            bool bRC = false;

            // should be a singleton
            Model masterModel = null;

            masterModel = Model.createMaster();
            bRC = masterModel.Initialize();

            return bRC;
        }

        /// <summary>
        /// The master still comes from createMaster, so the normal Initialize can run first when no
        /// master exists or its document is empty; InitializeTestMode then runs on top of it.
        /// </summary>
        public static bool InitializeModelTestMode()
        {
            bool bRC = false;

            // should be a singleton
            Model masterModel = null;

            masterModel = Model.createMaster();
            bRC = masterModel.InitializeTestMode();

            return bRC;
        }

        /// <summary>
        /// Fills the shared dirty list only while it is empty. For every cached connection GUID it
        /// adds one key per available extension and one per listed model feature, all set to false.
        /// Example: GUID "g1" and extension "x" give the key "g1__x".
        /// </summary>
        internal void initializeMEDirtyList()
        {
            if (MExtensionFactory.MExtensionDirtyList.Count == 0)
            {
                // Despite the variable name, these are connection GUIDs. The same list is stored
                // on the connection manager before the keys are built, so both see the same set.
                List<string> connNames = GetAllVSConnectionConnGuids();
                VSConnectionManager.GetManager().ListOfVSConnGuids = connNames;
                foreach (string connName in connNames)
                {
                    foreach (ExtensionDefinition extension in ModelExtension.Common.MExtensionManager.GetManager().ListOfExtensionsAvailable)
                    {
                        MExtensionFactory.MExtensionDirtyList.Add(connName + "__" + extension.name, false);
                    }
                    // The four feature keys share one try per GUID. An Add that throws stops the
                    // rest of that GUID's feature keys, and the loop moves on to the next GUID.
                    try
                    {
                        MExtensionFactory.MExtensionDirtyList.Add(connName + "__" + ModelFeature.Schema, false);
                        MExtensionFactory.MExtensionDirtyList.Add(connName + "__" + ModelFeature.Tablespaces, false);
                        MExtensionFactory.MExtensionDirtyList.Add(connName + "__" + ModelFeature.Priviledge_User, false);
                        MExtensionFactory.MExtensionDirtyList.Add(connName + "__" + ModelFeature.Priviledge_Group, false);
                    }
                    catch // Key already exists in MD dirty list
                    { }
                }
            }
        }

        /// <summary>
        /// Adds the keys for a single connection GUID, even when the list already holds entries.
        /// The whole block sits in one try, so a throw on any Add, including an extension key,
        /// skips every key after it.
        /// </summary>
        internal void initializeMEDirtyList(string connGuid)
        {
            if ((connGuid == null) || (connGuid.Length == 0))
            {
                throw new System.ArgumentException("initializeMEDirtyList");
            }

            try
            {
                foreach (ExtensionDefinition extension in ModelExtension.Common.MExtensionManager.GetManager().ListOfExtensionsAvailable)
                {
                    MExtensionFactory.MExtensionDirtyList.Add(connGuid + "__" + extension.name, false);
                }

                MExtensionFactory.MExtensionDirtyList.Add(connGuid + "__" + ModelFeature.Schema, false);
                MExtensionFactory.MExtensionDirtyList.Add(connGuid + "__" + ModelFeature.Tablespaces, false);
                MExtensionFactory.MExtensionDirtyList.Add(connGuid + "__" + ModelFeature.Priviledge_User, false);
                MExtensionFactory.MExtensionDirtyList.Add(connGuid + "__" + ModelFeature.Priviledge_Group, false);
            }
            catch // Key already exists in MD dirty list
            { }
        }
        #endregion

        #region write operations
        /// <summary>
        /// Forwards to CacheUtil and returns its flag. How the asynchronous and synchronous forms
        /// differ is decided there.
        /// </summary>
        public bool SaveToFileSystem()
        {
            return cacheUtil.saveToFileSystem();
        }

        public bool SaveToFileSystemSync()
        {
            return cacheUtil.saveToFileSystemSync();
        }
        #endregion

        #region read operations

        /// <summary>
        /// The caller never receives null or empty text. Any exception from the GUID lookup or the
        /// cache read is wrapped in a VSCacheException that keeps the inner exception, and an empty
        /// result throws too.
        /// </summary>
        public string GetVSConnectionInfoString(VSConnection vsConn)
        {
            string connInfoStr = null;

            if (vsConn == null)
            {
                throw new System.ArgumentException("GetVSConnectionInfoString");
            }

            try
            {
                string connGuid = vsConn.GetConnGuid();
                connInfoStr = cacheUtil.getVSConnectionInfoString(connGuid);
            }
            catch (Exception e)
            {
                throw new VSCacheException("Could not get Connnection info", e);
            }

            // This check sits outside the try, so its VSCacheException is not caught and wrapped a
            // second time.
            if ((connInfoStr == null) || (connInfoStr.Length == 0))
            {
                throw new VSCacheException("Could not get Connnection info");
            }

            return connInfoStr;
        }

        /// <summary>
        /// Same contract as GetVSConnectionInfoString, but the cache is searched by connection name
        /// instead of GUID.
        /// </summary>
        public string GetConnectionInfoString(string connName)
        {
            string connInfoStr = null;

            if ((connName == null) || (connName.Length == 0))
            {
                throw new System.ArgumentException("GetConnectionInfoString");
            }

            try
            {
                connInfoStr = cacheUtil.getConnectionInfoString(connName);
            }
            catch (Exception e)
            {
                throw new VSCacheException("Could not get Connnection info", e);
            }

            if ((connInfoStr == null) || (connInfoStr.Length == 0))
            {
                throw new VSCacheException("Could not get Connnection info");
            }

            return connInfoStr;
        }


        /// <summary>
        /// The folder must carry a connection name, a cache element string and both the name and
        /// schema column names. Only the GUID and the folder itself reach CacheUtil, where the
        /// element and column names are read.
        /// </summary>
        public string GetVSServerObjectDetails(VSDbProviderObjectBase vsProviderFolder, string owner, string uniqueName)
        {
            if ((vsProviderFolder == null) ||
                    (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                    (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                    (vsProviderFolder.VSCacheElementStr == null) ||
                    (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                    (vsProviderFolder.NameColumnName == null) ||
                    (vsProviderFolder.NameColumnName.Length == 0) ||
                    (vsProviderFolder.SchemaColumnName == null) ||
                    (vsProviderFolder.SchemaColumnName.Length == 0) ||
                    (owner == null) ||
                    (owner.Length == 0) ||
                    (uniqueName == null) ||
                    (uniqueName.Length == 0)
                )
            {
                throw new System.ArgumentException("GetVSServerObjectDetails");
            }

            // The connection name is only validated. The cache entry is keyed by the GUID taken
            // from the folder's connection.
            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.getVSServerObjectDetails(vsProviderFolder, owner, uniqueName, connGuid);
        }

        /// <summary>
        /// Writes the DataSet's routine source through writeVSSourceToFile and returns that call's
        /// string. It has the same folder checks as the details lookup, plus a required friendly
        /// name and DataSet.
        /// </summary>
        public string SetVSRoutineSource(VSDbProviderObjectBase vsProviderFolder, string owner, string uniqueName, string friendlyName, DataSet ds)
        {
            if ((vsProviderFolder == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                        (vsProviderFolder.VSCacheElementStr == null) ||
                        (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                        (vsProviderFolder.NameColumnName == null) ||
                        (vsProviderFolder.NameColumnName.Length == 0) ||
                        (vsProviderFolder.SchemaColumnName == null) ||
                        (vsProviderFolder.SchemaColumnName.Length == 0) ||
                        (owner == null) ||
                        (owner.Length == 0) ||
                        (uniqueName == null) ||
                        (uniqueName.Length == 0) ||
                        (friendlyName == null) ||
                        (friendlyName.Length == 0) ||
                        (ds == null)
                        )
            {
                throw new System.ArgumentException("SetVSRoutineSource");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.writeVSSourceToFile(ds, vsProviderFolder, owner, uniqueName, friendlyName, connGuid);
        }

        /// <summary>
        /// Reads the routine source stored for the object named by owner, unique name and friendly
        /// name on this folder's connection.
        /// </summary>
        public string GetVSRoutineSource(VSDbProviderObjectBase vsProviderFolder, string owner, string uniqueName, string friendlyName)
        {
            if ((vsProviderFolder == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                        (vsProviderFolder.VSCacheElementStr == null) ||
                        (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                        (vsProviderFolder.NameColumnName == null) ||
                        (vsProviderFolder.NameColumnName.Length == 0) ||
                        (vsProviderFolder.SchemaColumnName == null) ||
                        (vsProviderFolder.SchemaColumnName.Length == 0) ||
                        (owner == null) ||
                        (owner.Length == 0) ||
                        (uniqueName == null) ||
                        (uniqueName.Length == 0) ||
                        (friendlyName == null) ||
                        (friendlyName.Length == 0)
                        )
            {
                throw new System.ArgumentException("GetVSRoutineSource");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.getVSRoutineSource(vsProviderFolder, owner, uniqueName, friendlyName, connGuid);
        }


        /// <summary>
        /// noOfParams is passed through without a check, so zero or negative counts reach CacheUtil
        /// as given.
        /// </summary>
        public string GetVSSpcName(VSDbProviderObjectBase vsProviderFolder, string owner, string friendlyName, int noOfParams)
        {
            if ((vsProviderFolder == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                        (vsProviderFolder.VSCacheElementStr == null) ||
                        (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                        (vsProviderFolder.NameColumnName == null) ||
                        (vsProviderFolder.NameColumnName.Length == 0) ||
                        (vsProviderFolder.SchemaColumnName == null) ||
                        (vsProviderFolder.SchemaColumnName.Length == 0) ||
                        (owner == null) ||
                        (owner.Length == 0) ||
                        (friendlyName == null) ||
                        (friendlyName.Length == 0)
                        )
            {
                throw new System.ArgumentException("GetVSRoutineSource");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.getVSSpcName(vsProviderFolder, owner, friendlyName, noOfParams, connGuid);
        }

        /// <summary>
        /// The reverse of GetVSSpcName: it maps a specific name back to the friendly name through
        /// the cache for the folder's connection.
        /// </summary>
        public string GetVSFriendlyName(VSDbProviderObjectBase vsProviderFolder, string owner, string spcName)
        {
            if ((vsProviderFolder == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                        (vsProviderFolder.VSCacheElementStr == null) ||
                        (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                        (vsProviderFolder.NameColumnName == null) ||
                        (vsProviderFolder.NameColumnName.Length == 0) ||
                        (vsProviderFolder.SchemaColumnName == null) ||
                        (vsProviderFolder.SchemaColumnName.Length == 0) ||
                        (owner == null) ||
                        (owner.Length == 0) ||
                        (spcName == null) ||
                        (spcName.Length == 0)
                        )
            {
                throw new System.ArgumentException("GetVSFriendlyName");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.getVSFriendlyName(vsProviderFolder, owner, spcName, connGuid);
        }

        /// <summary>
        /// Internal overload without a parameter count; it calls the four-argument
        /// CacheUtil.getVSSpcName.
        /// </summary>
        internal string GetVSSpcName(VSDbProviderObjectBase vsProviderFolder, string owner, string friendlyName)
        {
            if ((vsProviderFolder == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                        (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                        (vsProviderFolder.VSCacheElementStr == null) ||
                        (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                        (vsProviderFolder.NameColumnName == null) ||
                        (vsProviderFolder.NameColumnName.Length == 0) ||
                        (vsProviderFolder.SchemaColumnName == null) ||
                        (vsProviderFolder.SchemaColumnName.Length == 0) ||
                        (owner == null) ||
                        (owner.Length == 0) ||
                        (friendlyName == null) ||
                        (friendlyName.Length == 0)
                        )
            {
                throw new System.ArgumentException("GetVSRoutineSource");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.getVSSpcName(vsProviderFolder, owner, friendlyName, connGuid);
        }

        /// <summary>
        /// Checks only the connection name and the cache element string, since no column lookup is
        /// involved, and then goes through the internal getVSServerObjects.
        /// </summary>
        public string GetVSServerObjects(VSDbProviderObjectBase vsProviderFolder)
        {
            if ((vsProviderFolder == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                (vsProviderFolder.VSCacheElementStr == null) ||
                (vsProviderFolder.VSCacheElementStr.Length == 0)
                )
            {
                throw new System.ArgumentException("getServerObjects");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return getVSServerObjects(vsProviderFolder.VSCacheElementStr, connGuid);
        }


        /// <summary>
        /// Looks up one object by schema and unique name. Unlike the list call, it passes the whole
        /// folder to CacheUtil.
        /// </summary>
        public string GetVSServerObject(VSDbProviderObjectBase vsProviderFolder, string schemaName, string uniqueName)
        {
            if ((vsProviderFolder == null) ||
                 (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                 (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                 (vsProviderFolder.VSCacheElementStr == null) ||
                 (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                 (schemaName == null) ||
                 (schemaName.Length == 0) ||
                 (uniqueName == null) ||
                 (uniqueName.Length == 0)
               )
            {
                throw new System.ArgumentException("getServerObjects");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.getVSServerObject(vsProviderFolder, schemaName, uniqueName, connGuid);
        }

        /// <summary>
        /// Special objects are found by a single name, with no schema, so the folder's column names
        /// are not checked.
        /// </summary>
        public string GetVSSpecialServerObject(VSDbProviderObjectBase vsProviderFolder, string objectName)
        {
            if ((vsProviderFolder == null) ||
                 (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                 (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                 (vsProviderFolder.VSCacheElementStr == null) ||
                 (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                 (objectName == null) ||
                 (objectName.Length == 0)
               )
            {
                throw new System.ArgumentException("GetVSSpecialServerObject");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.getVSSpecialServerObject(vsProviderFolder, objectName, connGuid);
        }

        /// <summary>
        /// Does no argument checks. Callers in the assembly must supply a non-empty element string
        /// and GUID themselves.
        /// </summary>
        internal string getVSServerObjects(string vsCacheElemStr, string connGuid)
        {
            return cacheUtil.getServerObjects(vsCacheElemStr, connGuid);
        }

        /// <summary>
        /// vsConn is checked only for null before its GUID is read and passed with the specific
        /// name.
        /// </summary>
        public string GetSchemaFromSpcName(string specificName, VSConnection vsConn)
        {
            if ((vsConn == null) || (specificName == null) || (specificName.Length == 0))
            {
                throw new System.ArgumentException("GetSchemaFromSpcName");
            }

            return cacheUtil.getSchemaFromSpcName(specificName, vsConn.GetConnGuid());
        }

        #endregion

        #region delete operations
        /// <summary>
        /// removeVSObject gets no GUID, only the folder. The connection is therefore set by name
        /// first, and that call must stay ahead of the removal.
        /// </summary>
        public void RemoveVSObject(VSDbProviderObjectBase vsProviderFolder, string owner, string uniqueName)
        {
            // check for arguments

            if ((vsProviderFolder == null) ||
                    (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                    (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                    (vsProviderFolder.VSCacheElementStr == null) ||
                    (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                    (vsProviderFolder.NameColumnName == null) ||
                    (vsProviderFolder.NameColumnName.Length == 0) ||
                    (vsProviderFolder.SchemaColumnName == null) ||
                    (vsProviderFolder.SchemaColumnName.Length == 0) ||
                    (owner == null) ||
                    (owner.Length == 0) ||
                    (uniqueName == null) ||
                    (uniqueName.Length == 0)
                )
            {
                throw new System.ArgumentException("RemoveVSObject");
            }

            setVSDefaultConnection(vsProviderFolder.VsConnectionInst.DataConn.ConnectionName);
            cacheUtil.removeVSObject(owner, uniqueName, vsProviderFolder);
        }


        /// <summary>
        /// Checks the name column but not the schema column, because a special object is found by
        /// one name.
        /// </summary>
        public void RemoveVSSpecialObject(VSDbProviderObjectBase vsProviderFolder, string objectName)
        {
            // check for arguments

            if ((vsProviderFolder == null) ||
                    (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                    (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                    (vsProviderFolder.VSCacheElementStr == null) ||
                    (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                    (vsProviderFolder.NameColumnName == null) ||
                    (vsProviderFolder.NameColumnName.Length == 0) ||
                    (objectName == null) ||
                    (objectName.Length == 0)
                )
            {
                throw new System.ArgumentException("RemoveVSObject");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            cacheUtil.removeVSSpecialObject(vsProviderFolder, objectName, connGuid);
        }

        #endregion

        #region update operations

        /// <param name="xmlStr">A db2consolecorecommon.ServerObjectDetail XmlString to be used to update the cache with</param> 
        public string SetServerObjectDetails(VSDbProviderObjectBase vsProviderFolder, string owner, string uniqueName, string xmlStr)
        {
            // check for arguments

            if ((vsProviderFolder == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                (vsProviderFolder.VSCacheElementStr == null) ||
                (vsProviderFolder.VSCacheElementStr.Length == 0) ||
                (vsProviderFolder.NameColumnName == null) ||
                (vsProviderFolder.NameColumnName.Length == 0) ||
                (vsProviderFolder.SchemaColumnName == null) ||
                (vsProviderFolder.SchemaColumnName.Length == 0) ||
                (owner == null) ||
                (owner.Length == 0) ||
                (uniqueName == null) ||
                (uniqueName.Length == 0)
              )
            {
                throw new System.ArgumentException("SetServerObjectDetails");
            }

            // xmlStr is not checked, so null or empty XML reaches CacheUtil as given.
            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.setServerObjectDetails(vsProviderFolder, owner, uniqueName, xmlStr, connGuid);
        }

        /// <summary>
        /// vsConn is dereferenced without a check, and the format flags come from the connection
        /// itself. Tables and views the cache does not hold yet are read through the connection.
        /// </summary>
        public bool GetVSMatchList(string schemaName, string objectName, VSConnection vsConn, DbObjectType[] objectTypes, out ArrayList dbObjectList)
        {
            string connGuid = vsConn.GetConnGuid();
            FormatFlags flags = vsConn.GetFormatFlags();
            // This must come before the cache lookup, so that lists the folders have just read are
            // already present when the lookup runs.
            readVSObjects(vsConn, objectTypes);
            bool found = cacheUtil.getVSMatchList(schemaName, objectName, connGuid, objectTypes, flags, out dbObjectList);
            // Runs on whatever list the lookup returned, including when found is false. Table and
            // view nodes are replaced by their detailed forms.
            readVSColumns(vsConn, dbObjectList);
            return found;
        }

        /// <summary>
        /// The match list is filled through the out parameter. The bool result comes from the cache
        /// lookup, after the tables and views it does not hold yet are read through the connection.
        /// </summary>
        public bool GetVSDotMatchList(string contextStr, VSConnection vsConn, DbObjectType[] objectTypes, out ArrayList dbObjectList)
        {
            // contextStr reaches CacheUtil unparsed. Loading, lookup and detailing follow the same
            // order as in GetVSMatchList.
            string connGuid = vsConn.GetConnGuid();
            FormatFlags flags = vsConn.GetFormatFlags();
            readVSObjects(vsConn, objectTypes);
            bool found = cacheUtil.getVSDotMatchList(contextStr, connGuid, objectTypes, flags, out dbObjectList);
            readVSColumns(vsConn, dbObjectList);
            return found;
        }

        /// <summary>The connection's folder of tables or of views, which reads and keeps them; else null.</summary>
        private static VSDbProviderObjectBase vsFolder(VSConnection vsConn, string objectType)
        {
            // Compares strings, so both enum names and XML element names (from readVSColumns) can
            // be passed. The comparison is case-sensitive: a row element named "TABLE" maps to the
            // tables folder, while "Table" returns null.
            if (objectType == DbObjectType.TABLE.ToString())
            {
                return vsConn.TablesFolderProvider;
            }
            if (objectType == DbObjectType.VIEW.ToString())
            {
                return vsConn.ViewsFolderProvider;
            }
            return null;
        }

        /// <summary>The lists the cache does not hold yet, read from the server by the folders, which keep them.</summary>
        private static void readVSObjects(VSConnection vsConn, DbObjectType[] objectTypes)
        {
            // Types other than TABLE and VIEW are skipped. A type listed twice makes its folder
            // load twice.
            foreach (DbObjectType type in objectTypes)
            {
                VSDbProviderObjectBase folder = vsFolder(vsConn, type.ToString());
                if (folder != null)
                {
                    // The returned XML is discarded. The call is made only so the folder reads and
                    // keeps its list.
                    folder.GetXmlDbObject();
                }
            }
        }

        /// <summary>
        /// Each table or view found as its folder details it: its row with its columns
        /// (COLUMNS/COLUMN), as the object model's nodes carry them (read from the server when the
        /// folder keeps none).
        /// </summary>
        private static void readVSColumns(VSConnection vsConn, ArrayList dbObjectList)
        {
            // dbObjectList is the out list from the lookup, so the lookup must have set it to a
            // list before this runs.
            foreach (DbObject dbObject in dbObjectList)
            {
                XmlNode row = dbObject.Node;
                // The row's element name selects the folder, so rows other than tables and views
                // are left unchanged.
                VSDbProviderObjectBase folder = vsFolder(vsConn, row.Name);
                if (folder == null)
                {
                    continue;
                }
                XmlDocument details = new XmlDocument();
                // The schema and name values are the text of the row's child elements named by the
                // folder's column names, and the folder's details XML is parsed into a new
                // document.
                details.LoadXml(folder.GetXmlDbObjectDetails(row[folder.SchemaColumnName].InnerText, row[folder.NameColumnName].InnerText));
                // The details document must hold a child of its root with the same element name as
                // the row. When none is found, the original node is kept.
                XmlNode detailed = details.DocumentElement.SelectSingleNode(row.Name);
                if (detailed != null)
                {
                    dbObject.Node = detailed;
                }
            }
        }

        /// <summary>
        /// Takes a connection name instead of a GUID and routine types instead of object types. It
        /// does no checks and no folder loading before forwarding.
        /// </summary>
        public bool getBracketMatchList(string contextStr, string connName, RoutineType[] objectTypes, FormatFlags formatFlags, out ArrayList dbObjectList)
        {
            return cacheUtil.getBracketMatchList(contextStr, connName, objectTypes, formatFlags, out dbObjectList);
        }

        /// <summary>
        /// Overload without owner and unique name. The result of CacheUtil is discarded, and xmlStr
        /// is not checked.
        /// </summary>
        public void SetServerObjectDetails(VSDbProviderObjectBase vsProviderFolder, string xmlStr)
        {
            // check for arguments

            if ((vsProviderFolder == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                (vsProviderFolder.NameColumnName == null) ||
                (vsProviderFolder.NameColumnName.Length == 0) ||
                (vsProviderFolder.SchemaColumnName == null) ||
                (vsProviderFolder.SchemaColumnName.Length == 0) ||
                (vsProviderFolder.VSCacheElementStr == null) ||
                (vsProviderFolder.VSCacheElementStr.Length == 0)
              )
            {
                throw new System.ArgumentException("SetServerObjectDetails");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            cacheUtil.setServerObjectDetails(vsProviderFolder, xmlStr, connGuid);
        }

        /// <summary>
        /// Routes through the internal setServerObjects using the folder's element string and the
        /// connection GUID.
        /// </summary>
        public string SetServerObjects(VSDbProviderObjectBase vsProviderFolder, string xmlStr)
        {
            // check for arguments

            if ((vsProviderFolder == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                (vsProviderFolder.VSCacheElementStr == null) ||
                (vsProviderFolder.VSCacheElementStr.Length == 0)
              )
            {
                throw new System.ArgumentException("SetServerObjects");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return setServerObjects(vsProviderFolder.VSCacheElementStr, xmlStr, connGuid);
        }

        /// <summary>
        /// Same checks as SetServerObjects, but the XML is stored through the helper's
        /// special-object setter.
        /// </summary>
        public string SetVSSpecialServerObjects(VSDbProviderObjectBase vsProviderFolder, string xmlStr)
        {
            // check for arguments

            if ((vsProviderFolder == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName == null) ||
                (vsProviderFolder.VsConnectionInst.DataConn.ConnectionName.Length == 0) ||
                (vsProviderFolder.VSCacheElementStr == null) ||
                (vsProviderFolder.VSCacheElementStr.Length == 0)
              )
            {
                throw new System.ArgumentException("SetServerObjects");
            }

            string connGuid = vsProviderFolder.VsConnectionInst.GetConnGuid();
            return cacheUtil.setSpecialServerObjects(vsProviderFolder.VSCacheElementStr, xmlStr, connGuid);
        }

        /// <summary>
        /// Has no argument checks, unlike the public wrapper.
        /// </summary>
        internal string setServerObjects(string vsCacheElemStr, string xmlStr, string connGuid)
        {
            return cacheUtil.setServerObjects(vsCacheElemStr, xmlStr, connGuid);
        }

        /// <summary>
        /// Returns whatever ModelConn CacheUtil.setConn produces for the name. The local starts as
        /// null only because the out argument needs a declared variable.
        /// </summary>
        public ModelConn setVSDefaultConnection(string connName)
        {
            if ((connName == null) || (connName.Length == 0))
            {
                throw new System.ArgumentException("setDefaultConnection");
            }
            ModelConn modelConn = null;

            cacheUtil.setConn(connName, out modelConn);

            return modelConn;
        }

        /// <returns>An xmlStr representing a db2consolecorecommon.ModelConn Class instance</returns> 
        public string VSAddConnection(string connGuid, DataConn dataConn, FilterInfo filterInfo)
        {
            // All three inputs are required. The GUID must be non-empty because it becomes the
            // cache key for the new connection.
            if ((dataConn == null) || (filterInfo == null) || (connGuid == null) || (connGuid.Length == 0))
            {
                throw new System.ArgumentException("AddConnection");
            }

            if (dataConn == null)
            {
                throw new System.ArgumentException("addConnection");
            }

            // A fresh ModelConn is filled from dataConn by ref and then stored with filterInfo
            // under the GUID. The string returned is CacheUtil's result.
            ModelConn modelConn = new ModelConn();
            dataConn.InitializeModelConnection(ref modelConn);

            return cacheUtil.vsAddConnection(connGuid, modelConn, filterInfo);
        }
        #endregion

        #region prefer
        /// <summary>
        /// Static, since the settings live in CacheUtil's static state and need no Model instance.
        /// </summary>
        public static bool InitializeUserOptions()
        {
            return CacheUtil.InitializeUserSettings();
        }
        #endregion

        #region conn xml
        /// <summary>
        /// On bad input it writes a trace line and a trace record before throwing, so the failure
        /// is logged even when a caller catches it.
        /// </summary>
        public string GetVSFilterInfoStr(string connGuid)
        {
            if ((connGuid == null) || (connGuid.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: SetVSFilterInfo");
                VsaiDB2Trace.FncData(735, (int)VsaiDB2Trace.Severity.ERROR, "SetVSFilterInfo");
                throw new System.ArgumentException("GetVSFilterInfoStr");
            }

            return cacheUtil.getVSFilterInfo(connGuid);
        }

        /// <summary>
        /// Uses the same cache read as GetVSConnectionInfoString but adds no wrapping and no empty
        /// check, so null or empty text is returned as is.
        /// </summary>
        public string GetVSConnXmlStr(string connGuid)
        {
            if ((connGuid == null) || (connGuid.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: SetVSFilterInfo");
                VsaiDB2Trace.FncData(734, (int)VsaiDB2Trace.Severity.ERROR, "SetVSFilterInfo");
                throw new System.ArgumentException("SetVSFilterInfo");
            }

            return cacheUtil.getVSConnectionInfoString(connGuid);
        }

        /// <summary>
        /// Returns the connection string stored for the GUID. Bad input is traced and then
        /// rejected, as in the other GUID readers.
        /// </summary>
        public string GetVSConnStr(string connGuid)
        {
            if ((connGuid == null) || (connGuid.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: SetVSFilterInfo");
                VsaiDB2Trace.FncData(733, (int)VsaiDB2Trace.Severity.ERROR, "SetVSFilterInfo");
                throw new System.ArgumentException("SetVSFilterInfo");
            }

            return cacheUtil.getVSConnStr(connGuid);
        }

        /// <summary>
        /// Like GetVSConnStr, but the cache entry is found by connection name.
        /// </summary>
        public string GetVSConnStrFromConnName(string connName)
        {
            if ((connName == null) || (connName.Length == 0))
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "ArgumentException: SetVSFilterInfo");
                VsaiDB2Trace.FncData(732, (int)VsaiDB2Trace.Severity.ERROR, "SetVSFilterInfo");
                throw new System.ArgumentException("SetVSFilterInfo");
            }

            return cacheUtil.getVSConnStrFromConnName(connName);
        }

        /// <summary>
        /// Both the original connection string and the GUID are required before the helper is
        /// called.
        /// </summary>
        public void FixVSconnectionStringHack(string orgConnStr, string connGuid)
        {
            if ((connGuid == null) || (connGuid.Length == 0) || (orgConnStr == null) || (orgConnStr.Length == 0))
            {
                throw new System.ArgumentException("RenameVSConnection");

            }

            cacheUtil.fixVSconnectionStringHack(orgConnStr, connGuid);
        }


        /// <summary>
        /// Returns null when the cache holds no filter text. ArgumentException from
        /// GetVSFilterInfoStr still reaches the caller.
        /// </summary>
        public FilterInfo GetVSFilterInfo(string connGuid)
        {
            FilterInfo filterInfo = null;

            string filterInfoStr = GetVSFilterInfoStr(connGuid);
            if ((filterInfoStr != null) && (filterInfoStr.Length != 0))
            {
                filterInfo = VSProviderUtil.GetVSFilterInfoFromStr(filterInfoStr);
            }

            return filterInfo;
        }
        #endregion

        #region remove summary
        /// <summary>
        /// Forwards to CacheUtil; nothing on this Model is reset here.
        /// </summary>
        public void RemoveCache()
        {
            cacheUtil.removeCache();
        }

        /// <summary>
        /// Removes one cached connection, found by its GUID.
        /// </summary>
        public void RemoveVSConnection(string connGuid)
        {
            if ((connGuid == null) || (connGuid.Length == 0))
            {
                throw new System.ArgumentException("RemoveVSConnection");

            }
            cacheUtil.removeVSConnection(connGuid);
        }

        /// <summary>
        /// Renames the connection stored under the GUID; both the GUID and the new name must be
        /// non-empty.
        /// </summary>
        public void RenameVSConnection(string connGuid, string newConnName)
        {
            if ((connGuid == null) || (connGuid.Length == 0) || (newConnName == null) || (newConnName.Length == 0))
            {
                throw new System.ArgumentException("RenameVSConnection");
            }
            cacheUtil.renameVSConnection(connGuid, newConnName);
        }

        /// <summary>
        /// The GUID is parsed from the connection string. When none can be found, the method
        /// returns without changing the cache.
        /// </summary>
        public void RemoveVSConnectionUsingConnStr(string connStr)
        {
            if ((connStr == null) || (connStr.Length == 0))
            {
                throw new System.ArgumentException("RemoveVSConnection");

            }

            string connGuid = VSProviderUtil.GetConnGuidFromConnStr(connStr);
            if ((connGuid != null) && (connGuid.Length != 0))
            {
                cacheUtil.removeVSConnection(connGuid);
            }
        }


        /// <summary>
        /// Forwards to CacheUtil, which decides which connections are removed.
        /// </summary>
        public void RemoveVSConnectionGoneBad()
        {
            cacheUtil.removeVSConnectionGoneBad();
        }

        /// <summary>
        /// The static document is passed by ref, so XmlUtil can replace it, and every Model then
        /// sees the replacement.
        /// </summary>
        public static bool setToolsSetting(string settingTag, string settingVal)
        {
            return XmlUtil.setToolsSetting(settingTag, settingVal, ref CacheUtil.domInstance);
        }


        /// <summary>
        /// settingVal starts as null so the out value is defined before XmlUtil runs.
        /// </summary>
        public static bool getToolsSetting(string settingTag, out string settingVal)
        {
            settingVal = null;
            return XmlUtil.getToolsSetting(settingTag, CacheUtil.domInstance, out settingVal);
        }

        /// <summary>
        /// Replaces the connection's Filter child with the serialized FilterInfo. Nothing happens
        /// when no connection node matches connStr, and the document is not saved here.
        /// </summary>
        public void setFilterInfoObject(string connStr, FilterInfo fi)
        {
            XmlNode connElem = cacheUtil.getConnectionNode(connStr);
            if (connElem != null)
            {

                // check for the presence of a <Filter> element
                string xPath = "Filter";
                // SelectSingleNode returns only the first Filter child, so only that one is
                // removed.
                XmlNode filterNode = connElem.SelectSingleNode(xPath);
                if (filterNode != null)
                {
                    connElem.RemoveChild(filterNode);
                }
                XmlDocument doc = Utilities.Common.XmlObjectUtil.CreateXmlDocument(fi);
                // The serialized element belongs to a separate document, so it must be imported
                // into the shared document before AppendChild will accept it.
                filterNode = DomInstance.ImportNode(doc.DocumentElement, true);
                connElem.AppendChild(filterNode);
            }
        }

        /// <summary>
        /// Before listing, connections the provider does not know are removed from the cache, so
        /// this read also changes the cache.
        /// </summary>
        public List<string> GetAllVSConnectionNames()
        {
            VSServiceProvider.RemoveUnKnownConnectionsFromVSCache();

            return cacheUtil.getAllVSConnectionNames();
        }

        /// <summary>
        /// Lists the GUIDs without the pruning step that GetAllVSConnectionNames runs first.
        /// </summary>
        public List<string> GetAllVSConnectionConnGuids()
        {
            return cacheUtil.getAllConnGuids();
        }

        public List<string> GetAllVSConnectionStrings()
        {
            return cacheUtil.getAllConnStrings();
        }

        /// <summary>
        /// Any failure, including a bad name or a missing entry reported by
        /// GetConnectionInfoString, leaves the result at FormatFlags.Default.
        /// </summary>
        public FormatFlags GetFormatFlagsForConnectionName(string connectionName)
        {
            FormatFlags flags = FormatFlags.Default;
            try
            {
                string connXml = GetConnectionInfoString(connectionName);
                flags = GetFormatFlagsForConnection(connXml);
            }
            catch
            {
            }

            return flags;
        }

        /// <summary>
        /// A VSConnection is built from the XML only to read its flags. Any exception while
        /// building it returns Default.
        /// </summary>
        public FormatFlags GetFormatFlagsForConnection(string connXml)
        {
            FormatFlags flags = FormatFlags.Default;
            try
            {
                VSProviderFactory factory = new VSProviderFactory();
                VSConnection vsconn = factory.CreateConnection(connXml);
                flags = vsconn.GetFormatFlags();
            }
            catch
            {
            }
            return flags;
        }

        /// <summary>
        /// Returns 0 when the name, the XML or the connection creation fails.
        /// </summary>
        public int GetKeywordListIdentifierForConnectionName(string connName)
        {
            int keywordListID = 0;
            try
            {
                string connXml = GetConnectionInfoString(connName);
                VSProviderFactory factory = new VSProviderFactory();
                VSConnection vsconn = factory.CreateConnection(connXml);
                keywordListID = vsconn.GetKeywordListID();                
            }
            catch
            {
            }

            return keywordListID;
        }

        /// <summary>
        /// Finds the first cached connection whose connection string matches server, database and
        /// user id, ignoring case. The database must be present on both sides and equal. Server and
        /// user each match when both are present and equal, or when both are absent.
        /// </summary>
        public bool getConnectionMatch(string serverName, string dbName, string userName, out ModelConn conn, out string xmlConnection)
        {
            conn = null;
            xmlConnection = null;
            bool foundIt = false;

            try
            {
                ArrayList arConns = cacheUtil.getAllModelConns();

                string connDBNameVal;
                string connServerVal;
                string connUserVal;

                DbConnectionStringBuilder dcs;
                object temp;
                XmlDocument doc;
                XmlNode node;
                foreach (ModelConn mc in arConns)
                {
                    connDBNameVal = null;
                    connServerVal = null;
                    connUserVal = null;
                    // A new builder is used for each connection. Keys that are not found leave
                    // their value null. A connection string the builder rejects throws into the
                    // outer catch and ends the whole search.
                    dcs = new DbConnectionStringBuilder();
                    dcs.ConnectionString = mc.ConnString;
                    if (dcs.TryGetValue("server", out temp))
                    {
                        connServerVal = temp.ToString();
                    }
                    if (dcs.TryGetValue("user id", out temp))
                    {
                        connUserVal = temp.ToString();
                    }
                    if (dcs.TryGetValue("database", out temp))
                    {
                        connDBNameVal = temp.ToString();
                    }

                    // A value counts as present only when StringUtil.bIsStringValid accepts it;
                    // that rule decides every field comparison below.
                    if (StringUtil.bIsStringValid(dbName)
                        &&
                        StringUtil.bIsStringValid(connDBNameVal)
                        &&
                        (string.Compare(dbName,connDBNameVal,true) == 0)
                        )
                    {
                        // Example: with serverName "HOST" and a cached "server=host", the
                        // case-insensitive compare matches. A null serverName matches only a
                        // connection string with no usable server value.
                        if (
                            (
                            StringUtil.bIsStringValid(serverName)
                            &&
                            StringUtil.bIsStringValid(connServerVal)
                            &&
                            (string.Compare(serverName,connServerVal,true) == 0)
                            )
                            ||
                            (   
                            !StringUtil.bIsStringValid(serverName)
                            &&
                            !StringUtil.bIsStringValid(connServerVal)
                            )
                           )
                        {
                            if (StringUtil.bIsStringValid(userName) && StringUtil.bIsStringValid(connUserVal) && (string.Compare(userName, connUserVal, true) == 0))
                            {
                                doc = new XmlDocument();
                                // The cached connection is serialized under an element named after
                                // CacheElem.Connection, and its OuterXml becomes the xmlConnection
                                // result.
                                node = doc.CreateElement(CacheElem.Connection.ToString());

                                db2vcxml.XmlObjectUtil.setNodeFromModelConn(doc, mc, ref node);
                                if ((node != null) && (StringUtil.bIsStringValid(node.OuterXml)))
                                {
                                    xmlConnection = node.OuterXml;
                                }
                                else
                                {
                                    // A match that yields no usable XML is skipped, and the search
                                    // goes on to the next cached connection.
                                    continue;
                                }
                        
                                foundIt = true;
                                conn = mc;
                                // The first match in the order returned by getAllModelConns wins.
                                break;
                            }
                            else if (!StringUtil.bIsStringValid(userName) && !StringUtil.bIsStringValid(connUserVal))
                            {
                                doc = new XmlDocument();
                                node = doc.CreateElement(CacheElem.Connection.ToString());

                                db2vcxml.XmlObjectUtil.setNodeFromModelConn(doc, mc, ref node);
                                if ((node != null) && (StringUtil.bIsStringValid(node.OuterXml)))
                                {
                                    xmlConnection = node.OuterXml;
                                }
                                else
                                {
                                    continue;
                                }

                                foundIt = true;
                                conn = mc;
                                break;
                            }
                        }
                        else if (
                                !StringUtil.bIsStringValid(serverName)
                                &&
                                !StringUtil.bIsStringValid(connServerVal)
                            )
                        {
                            if (StringUtil.bIsStringValid(userName) && StringUtil.bIsStringValid(connUserVal) && (string.Compare(userName, connUserVal, true) == 0))
                            {
                                doc = new XmlDocument();
                                node = doc.CreateElement(CacheElem.Connection.ToString());

                                db2vcxml.XmlObjectUtil.setNodeFromModelConn(doc, mc, ref node);
                                if ((node != null) && (StringUtil.bIsStringValid(node.OuterXml)))
                                {
                                    xmlConnection = node.OuterXml;
                                }
                                else
                                {
                                    continue;
                                }

                                foundIt = true;
                                conn = mc;
                                break;
                            }
                            else if (!StringUtil.bIsStringValid(userName) && !StringUtil.bIsStringValid(connUserVal))
                            {
                                doc = new XmlDocument();
                                node = doc.CreateElement(CacheElem.Connection.ToString());

                                db2vcxml.XmlObjectUtil.setNodeFromModelConn(doc, mc, ref node);
                                if ((node != null) && (StringUtil.bIsStringValid(node.OuterXml)))
                                {
                                    xmlConnection = node.OuterXml;
                                }
                                else
                                {
                                    continue;
                                }
                               
                                foundIt = true;
                                conn = mc;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception during the scan makes the method report no match.
                foundIt = false;
            }

            return foundIt;
        }
        #endregion

    }
}
