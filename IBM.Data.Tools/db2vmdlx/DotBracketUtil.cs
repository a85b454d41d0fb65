/*
 * Looks up tables, views, procedures, functions and their columns in cached XML catalog documents
 * by schema and name, appending a DbObject for each hit to the caller's list. Entry points loop
 * over connection names and object types. Each ...ForConn method picks the schema and name element
 * names for its type and filters commonXpath by DBCONNNAME. The node helpers add starts-with
 * predicates, run SelectNodes and keep exact matches through performEqualityCheck. domInstance is
 * loaded lazily from the master Model and shared by all calls. Exceptions are swallowed and
 * reported as a false return.
 */
using System;
using System.Collections;
using System.Xml;

using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.db2vmdlx
{
    public class DotBracketUtil
    {
        /// <summary>
        /// Prefix of every XPath built here; each query appends a DBCONNNAME or platform attribute
        /// filter to it, so it has to address the element carrying those attributes. It is not
        /// assigned anywhere in this class.
        /// </summary>
        internal static string commonXpath;
        /// <summary>
        /// Catalog document for connection-specific objects; it stays null until the first query,
        /// which fills it from Model.createMaster(null).DomInstance and keeps it for every later
        /// call.
        /// </summary>
        internal static XmlDocument domInstance = null;

        /// <summary>
        /// Document searched for platform-wide objects when a connection's platform is not NONE; it
        /// is only read here, and the node helpers return false without adding anything while it is
        /// null.
        /// </summary>
        internal static XmlDocument SysCacheInstance = null;

        public DotBracketUtil()
        {
        }

        /// <summary>
        /// Collects objects whose schema matches ID for each connection, then runs a column search
        /// that treats ID as an object name prefix. With null or empty objectTypes the four types
        /// TABLE, VIEW, SP and UDF are searched. Inner results are ignored: the method returns true
        /// once the loops finish, even for an empty connNames, and false only if something throws,
        /// such as iterating a null connNames.
        /// </summary>
        internal static bool getDotInfoObject(String ID, DbObjectType[] objectTypes, ArrayList connNames, ref ArrayList dbObjectList)
        {
            Boolean bRet = false;

            try
            {
                foreach (String s in connNames)
                {
                    if (objectTypes != null && objectTypes.Length > 0)
                    {
                        foreach (DbObjectType objectType in objectTypes)
                        {
                            getDotInfoObjectForConn(ID, objectType, s, ref dbObjectList);
                        }
                    }
                    else
                    {
                        getDotInfoObjectForConn(ID, DbObjectType.TABLE, s, ref dbObjectList);
                        getDotInfoObjectForConn(ID, DbObjectType.VIEW, s, ref dbObjectList);
                        getDotInfoObjectForConn(ID, DbObjectType.SP, s, ref dbObjectList);
                        getDotInfoObjectForConn(ID, DbObjectType.UDF, s, ref dbObjectList);
                    }
                }

                //Need to check if user input a fully qualified name
                getDotInfoColumn(ID, null, objectTypes, connNames, ref dbObjectList);

                bRet = true;
            }
            catch
            {
                bRet = false;
            }

            return bRet;

        }


        internal static bool getDotInfoColumnForConnAllTypes(String schemaName, String objectName, String modelConnName, ref ArrayList dbObjectList)
        {

            bool bRet = false;
            try
            {
                getDotInfoColumnForConn(schemaName, objectName, DbObjectType.TABLE, modelConnName, ref dbObjectList);
                getDotInfoColumnForConn(schemaName, objectName, DbObjectType.VIEW, modelConnName, ref dbObjectList);
                getDotInfoColumnForConn(schemaName, objectName, DbObjectType.SP, modelConnName, ref dbObjectList);
                getDotInfoColumnForConn(schemaName, objectName, DbObjectType.UDF, modelConnName, ref dbObjectList);

                bRet = false;
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Column search over every connection; a null or empty objectTypes falls back to
        /// getDotInfoColumnForConnAllTypes. schemaName is passed on as ID and objectName as ID1.
        /// bRet turns true after the first connection is processed, so an empty connNames returns
        /// false, and inner results are not inspected.
        /// </summary>
        internal static bool getDotInfoColumn(String schemaName, String objectName, DbObjectType[] objectTypes, ArrayList connNames, ref ArrayList dbObjectList)
        {
            bool bRet = false;
            try
            {
                foreach (String s in connNames)
                {
                    if (objectTypes != null && objectTypes.Length > 0)
                    {
                        foreach (DbObjectType objectType in objectTypes)
                        {
                            getDotInfoColumnForConn(schemaName, objectName, objectType, s, ref dbObjectList);
                        }
                    }
                    else
                    {
                        getDotInfoColumnForConnAllTypes(schemaName, objectName, s, ref dbObjectList);
                    }
                    bRet = true;
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Routine counterpart of getDotInfoColumn: each RoutineType in objectTypes is searched per
        /// connection, or SP and UDF when the array is null or empty. Returns true once at least
        /// one connection was processed, false for an empty connNames or when iterating a null one
        /// throws.
        /// </summary>
        internal static bool getBracketInfoColumn(String schemaName, String objectName, RoutineType[] objectTypes, ArrayList connNames, ref ArrayList dbObjectList)
        {
            bool bRet = false;
            try
            {
                foreach (String s in connNames)
                {
                    if (objectTypes != null && objectTypes.Length > 0)
                    {
                        foreach (RoutineType objectType in objectTypes)
                        {
                            getBracketInfoColumnForConn(schemaName, objectName, objectType, s, ref dbObjectList);
                        }
                    }
                    else
                    {
                        getBracketInfoColumnForConnAllTypes(schemaName, objectName, s, ref dbObjectList);
                    }
                    bRet = true;
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }
        internal static bool getBracketInfoColumnForConn(String schemaName, String objectName, RoutineType objectType, String connName, ref ArrayList dbObjectList)
        {
            bool bRet = false;

            try
            {

                String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
                String xPathValueName = null;
                String xPathColumnSchema = null;
                // Only SP and UDF set element names; any other RoutineType leaves both null and
                // the resulting query adds nothing.
                switch (objectType)
                {
                    case RoutineType.SP: xPathColumnSchema = "PROCSCHEMA"; xPathValueName = "PROCNAME"; break;
                    case RoutineType.UDF: xPathColumnSchema = "FUNCSCHEMA"; xPathValueName = "FUNCNAME"; break;
                }
                bRet = getBracketNodes(schemaName, objectName, objectType, xPathColumnSchema, xPathValueName, xPath, ref dbObjectList);

                // The master model is used here only to read the connection's platform; when
                // getConnectionInfo returns null the platform search is skipped.
                Model model = Model.createMaster(null);
                ModelConn modelconn = model.getConnectionInfo(connName);

                if (modelconn != null)
                {
                    DbPlatformName platform = modelconn.PlatformName;
                    // Platforms other than NONE also get catalog objects from
                    // SysCacheInstance, matched on the PLATFORM attribute rather than the
                    // connection name.
                    if (platform != DbPlatformName.NONE)
                    {
                        // The enum value is written using its ToString name, so the cached
                        // attribute must hold exactly that text to match.
                        xPath = commonXpath + "[@" + CacheElem.PLATFORM + "=\"" + platform + "\"]";
                        bRet = getBracketNodes(SysCacheInstance, schemaName, objectName, objectType, xPathColumnSchema, xPathValueName, xPath, ref dbObjectList);
                    }
                }
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Chooses the quote that delimits a name inside an XPath string literal. Callers seed
        /// embedChar with a double quote; if the name contains one, a single quote is used instead,
        /// so My"Tab becomes the literal 'My"Tab'. A name that StringUtil.bIsStringValid rejects
        /// returns false and leaves embedChar unchanged.
        /// </summary>
        internal static bool getEmbedChar(String name, ref String embedChar)
        {
            Boolean bRet = false;

            try
            {
                if (!StringUtil.bIsStringValid(name))
                {
                    return bRet;
                }
                if (name.IndexOf("\"") >= 0)
                {
                    embedChar = "'";
                }
                bRet = true;
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Uses the shared connection catalog, loading it from the master model on first use, and
        /// delegates to the overload that takes an explicit document.
        /// </summary>
        internal static bool getBracketNodes(String schemaName, String objectName, RoutineType objectType, String xPathColumnSchema, String xPathValueName, String xPath, ref ArrayList dbObjectList)
        {
            //New cache has not been loaded.
            if (domInstance == null)
            {
                Model model = Model.createMaster(null);
                domInstance = model.DomInstance;
            }

            return getBracketNodes(domInstance, schemaName, objectName, objectType, xPathColumnSchema, xPathValueName, xPath, ref dbObjectList);
        }

        /// <summary>
        /// Builds the routine query from the connection or platform prefix and passes the prefix
        /// hits to processFromCache. With object PROC, schema SCH and type SP it appends
        /// /SPS/SP[starts-with(PROCNAME,"PROC") and starts-with(PROCSCHEMA,"SCH")]; without a
        /// schema only the name predicate is used. A null document returns false before any query.
        /// </summary>
        internal static bool getBracketNodes(XmlDocument dom, String schemaName, String objectName, RoutineType objectType, String xPathColumnSchema, String xPathValueName, String xPath, ref ArrayList dbObjectList)
        {
            Boolean bRet = false;

            try
            {
                if (dom == null)
                {
                    return bRet;
                }

                String objectNameEmbedChar = "\"";
                String schemaNameEmbedChar = "\"";

                getEmbedChar(schemaName, ref schemaNameEmbedChar);
                getEmbedChar(objectName, ref objectNameEmbedChar);

                if (StringUtil.bIsStringValid(schemaName))
                {
                    // starts-with is only a coarse filter here; the exact comparison happens
                    // afterwards in processFromCache.
                    xPath = xPath + "/" + objectType + "S/" + objectType + "[starts-with(" + xPathValueName + "," + objectNameEmbedChar + objectName + objectNameEmbedChar + ") and starts-with(" + xPathColumnSchema + "," + schemaNameEmbedChar + schemaName + schemaNameEmbedChar + ")]";
                }
                else
                {
                    xPath = xPath + "/" + objectType + "S/" + objectType + "[starts-with(" + xPathValueName + "," + objectNameEmbedChar + objectName + objectNameEmbedChar + ")]";
                }

                bRet = processFromCache(dom, xPath, schemaName, objectName, xPathColumnSchema, xPathValueName, ref dbObjectList);
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Runs xPath against dom and converts each node whose names match exactly into a DbObject
        /// labelled by xPathValueName. For EMP, starts-with selects EMP and EMPLOYEE, but only EMP
        /// passes the equality checks. Returns false for a null dom or list, or when the query or
        /// conversion throws; objects added before a throw stay in the list.
        /// </summary>
        internal static bool processFromCache(XmlDocument dom, String xPath, String schemaName, String objectName, string xPathColumnSchema, string xPathValueName, ref ArrayList dbObjectList)
        {
            Boolean bRet = false;

            try
            {
                if (dom == null || dbObjectList == null)
                {
                    return bRet;
                }
                XmlNodeList myNodeList = dom.SelectNodes(xPath);
                if (myNodeList != null && dbObjectList != null)
                {
                    foreach (XmlNode myNode in myNodeList)
                    {
                        if (myNode == null)
                        {
                            continue;
                        }

                        XmlNode myFixedNode = null;

                        // fixedNode is only assigned on a match. With two checks, it is reset
                        // unless both comparisons succeed.
                        if (StringUtil.bIsStringValid(schemaName))
                        {
                            if (!performEqualityCheck(myNode, xPathColumnSchema, schemaName, ref myFixedNode) || !performEqualityCheck(myNode, xPathValueName, objectName, ref myFixedNode))
                            {
                                myFixedNode = null;
                            }
                        }
                        else
                        {
                            // Without a schema only the name is compared, so objects of that name
                            // from every schema are returned.
                            performEqualityCheck(myNode, xPathValueName, objectName, ref myFixedNode);
                        }

                        if (myFixedNode != null)
                        {
                            // A null result from setDbObjectFromNode is skipped rather than added.
                            DbObject dbObject = XmlObjectUtil.setDbObjectFromNode(myFixedNode, xPathValueName);
                            if (dbObject != null)
                            {
                                dbObjectList.Add(dbObject);
                            }
                        }

                    }
                }

                bRet = true;
            }
            catch
            {
                bRet = false;
            }

            return bRet;

        }

        /// <summary>
        /// Runs the routine search for one connection for SP and then UDF, appending both results
        /// to dbObjectList.
        /// </summary>
        internal static bool getBracketInfoColumnForConnAllTypes(String schemaName, String objectName, String modelConnName, ref ArrayList dbObjectList)
        {

            bool bRet = false;
            try
            {
                getBracketInfoColumnForConn(schemaName, objectName, RoutineType.SP, modelConnName, ref dbObjectList);
                getBracketInfoColumnForConn(schemaName, objectName, RoutineType.UDF, modelConnName, ref dbObjectList);

                bRet = false;
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Finds COLUMN children of tables, views or routines for one connection, in domInstance
        /// only. Without ID1, objects whose name starts with ID are selected; with ID1, the name
        /// predicate uses ID1 and the schema predicate uses ID. Each selected COLUMN node is then
        /// compared on its own child element named by xPathValueName or xPathColumnSchema, and kept
        /// nodes are converted with COLNAME as the value element.
        /// </summary>
        internal static bool getDotInfoColumnForConn(String ID, String ID1, DbObjectType objectType, String connName, ref ArrayList dbObjectList)
        {
            bool bRet = false;

            try
            {
                String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
                String xPathValueName = null;
                String xPathColumnSchema = null;
                String xPathColumnName = "COLNAME";

                switch (objectType)
                {
                    case DbObjectType.TABLE:
                    case DbObjectType.VIEW: xPathColumnSchema = "TABSCHEMA"; xPathValueName = "TABNAME"; break;
                    case DbObjectType.SP: xPathColumnSchema = "PROCSCHEMA"; xPathValueName = "PROCNAME"; break;
                    case DbObjectType.UDF: xPathColumnSchema = "FUNCSCHEMA"; xPathValueName = "FUNCNAME"; break;
                }

                String objectNameEmbedChar = "\"";
                String schemaNameEmbedChar = "\"";

                getEmbedChar(ID1, ref schemaNameEmbedChar);
                getEmbedChar(ID, ref objectNameEmbedChar);

                if (StringUtil.bIsStringValid(ID1))
                {
                    xPath =
                        xPath +
                        "/" + objectType + "S/" + objectType + "[starts-with(" + xPathValueName + "," + schemaNameEmbedChar + ID1 + schemaNameEmbedChar + ") and starts-with(" + xPathColumnSchema + "," + objectNameEmbedChar + ID + objectNameEmbedChar + ")]/" + CacheElem.COLUMNS + "/" + CacheElem.COLUMN;
                }
                else
                {
                    // Example: ID EMP, type TABLE and connName DB1 give
                    // commonXpath[@DBCONNNAME="DB1"]/TABLES/TABLE[starts-with(TABNAME,"EMP")]
                    // followed by the CacheElem.COLUMNS and CacheElem.COLUMN steps.
                    xPath =
                           xPath +
                           "/" + objectType + "S/" + objectType + "[starts-with(" + xPathValueName + "," + objectNameEmbedChar + ID + objectNameEmbedChar + ")]/" + CacheElem.COLUMNS + "/" + CacheElem.COLUMN;
                }
                // Loaded from the master model only once; later calls reuse the shared document.
                if (domInstance == null)
                {
                    Model model = Model.createMaster(null);
                    domInstance = model.DomInstance;
                }

                XmlNodeList myNodeList = domInstance.SelectNodes(xPath);
                if (myNodeList != null && dbObjectList != null)
                {
                    foreach (XmlNode myNode in myNodeList)
                    {
                        if (myNode == null)
                        {
                            continue;
                        }

                        XmlNode myFixedNode = null;

                        if (StringUtil.bIsStringValid(ID1))
                        {
                            if (!performEqualityCheck(myNode, xPathColumnSchema, ID, ref myFixedNode) || !performEqualityCheck(myNode, xPathValueName, ID1, ref myFixedNode))
                            {
                                myFixedNode = null;
                            }
                        }
                        else
                        {
                            // The selected nodes are COLUMN elements, so this lookup of
                            // xPathValueName is relative to each column node.
                            performEqualityCheck(myNode, xPathValueName, ID, ref myFixedNode);
                        }

                        if (myFixedNode != null)
                        {
                            DbObject dbObject = XmlObjectUtil.setDbObjectFromNode(myFixedNode, xPathColumnName);
                            if (dbObject != null)
                            {
                                dbObjectList.Add(dbObject);
                            }
                        }
                    }
                }

                bRet = true;
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Lists objects of one type whose schema matches schemaName for one connection, first from
        /// domInstance and then, when the platform is not NONE, from SysCacheInstance. The returned
        /// flag comes from the last query run. Objects are labelled by their name element, such as
        /// TABNAME for TABLE and VIEW.
        /// </summary>
        internal static bool getDotInfoObjectForConn(String schemaName, DbObjectType objectType, String connName, ref ArrayList dbObjectList)
        {
            bool bRet = false;

            try
            {
                String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
                String xPathValueName = null;
                String xPathColumnSchema = null;
                // TABLE and VIEW share the TABSCHEMA and TABNAME elements; any other DbObjectType
                // leaves both names null and its query adds nothing.
                switch (objectType)
                {
                    case DbObjectType.TABLE:
                    case DbObjectType.VIEW: xPathColumnSchema = "TABSCHEMA"; xPathValueName = "TABNAME"; break;
                    case DbObjectType.SP: xPathColumnSchema = "PROCSCHEMA"; xPathValueName = "PROCNAME"; break;
                    case DbObjectType.UDF: xPathColumnSchema = "FUNCSCHEMA"; xPathValueName = "FUNCNAME"; break;
                }
                bRet = getDotNodes(schemaName, objectType, xPathColumnSchema, xPathValueName, xPath, ref dbObjectList);

                Model model = Model.createMaster(null);
                ModelConn modelconn = model.getConnectionInfo(connName);

                if (modelconn != null)
                {
                    DbPlatformName platform = modelconn.PlatformName;
                    // Platform-level objects are matched by the platform attribute rather than the
                    // connection name, so the same entries are found for every connection on that
                    // platform.
                    if (platform != DbPlatformName.NONE)
                    {
                        xPath = commonXpath + "[@" + CacheElem.PLATFORM + "=\"" + platform + "\"]";
                        bRet = getDotNodes(SysCacheInstance, schemaName, objectType, xPathColumnSchema, xPathValueName, xPath, ref dbObjectList);
                    }
                }
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }


        /// <summary>
        /// Resolves the shared connection catalog, loading it on first use, then delegates to the
        /// overload with an explicit document.
        /// </summary>
        internal static bool getDotNodes(String schemaName, DbObjectType objectType, String xPathColumnSchema, String xPathValueName, String xPath, ref ArrayList dbObjectList)
        {
            //New cache has not been loaded.
            if (domInstance == null)
            {
                Model model = Model.createMaster(null);
                domInstance = model.DomInstance;
            }

            return getDotNodes(domInstance, schemaName, objectType, xPathColumnSchema, xPathValueName, xPath, ref dbObjectList);

        }


        /// <summary>
        /// Queries dom for objects of one type whose schema starts with schemaName, then keeps only
        /// nodes whose schema element, trailing spaces trimmed, equals schemaName exactly. Example:
        /// schema ADM on TABLE selects .../TABLES/TABLE[starts-with(TABSCHEMA,"ADM")], which also
        /// hits ADMIN; the equality check drops ADMIN. A null dom returns false, while an empty
        /// result still returns true.
        /// </summary>
        internal static bool getDotNodes(XmlDocument dom, String schemaName, DbObjectType objectType, String xPathColumnSchema, String xPathValueName, String xPath, ref ArrayList dbObjectList)
        {
            Boolean bRet = false;

            try
            {
                if (dom == null)
                {
                    return bRet;
                }

                String EmbedChar = "\"";

                getEmbedChar(schemaName, ref EmbedChar);

                xPath = xPath + "/" + objectType + "S/" + objectType + "[starts-with(" + xPathColumnSchema + "," + EmbedChar + schemaName + EmbedChar + ")]";

                XmlNodeList myNodeList = dom.SelectNodes(xPath);


                if (myNodeList != null && dbObjectList != null)
                {
                    // A null node here is harmless because performEqualityCheck returns false for
                    // it without touching myFixedNode.
                    foreach (XmlNode myNode in myNodeList)
                    {
                        XmlNode myFixedNode = null;

                        performEqualityCheck(myNode, xPathColumnSchema, schemaName, ref myFixedNode);

                        if (myFixedNode != null)
                        {
                            DbObject dbObject = XmlObjectUtil.setDbObjectFromNode(myFixedNode, xPathValueName);
                            if (dbObject != null)
                            {
                                dbObjectList.Add(dbObject);
                            }
                        }
                    }
                }

                bRet = true;
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Sets fixedNode to node when node's child element named by xPathValueName, with trailing
        /// spaces removed, equals ID under a case-sensitive string.Compare. Example: a stored value
        /// of "EMP   " matches ID EMP. fixedNode keeps its previous value on every other path,
        /// including invalid arguments, a missing child or an exception, so callers start it at
        /// null.
        /// </summary>
        internal static bool performEqualityCheck(XmlNode node, String xPathValueName, String ID, ref XmlNode fixedNode)
        {
            Boolean bRet = false;
            if (StringUtil.bIsStringValid(xPathValueName) && StringUtil.bIsStringValid(ID))
            {
                if (node == null)
                {
                    return bRet;
                }
                try
                {
                    String sValueNameXPath = xPathValueName;

                    XmlNode myNameNode = node.SelectSingleNode(sValueNameXPath);

                    if (myNameNode != null && StringUtil.bIsStringValid(myNameNode.InnerText))
                    {
                        // Only trailing spaces are removed; leading spaces and other whitespace
                        // still take part in the comparison.
                        String sNodeValue = myNameNode.InnerText.TrimEnd(new char[] { ' ' });

                        if (string.Compare(sNodeValue, ID) == 0)
                        {
                            fixedNode = node;

                            bRet = true;
                        }
                    }
                }
                catch
                {
                    bRet = false;
                }
            }
            return bRet;

        }

        /// <summary>
        /// Object search per connection that skips DbObjectType.COLUMN entries, since
        /// getMatchInfoForConn has no element names for columns. An array holding only COLUMN
        /// searches nothing yet still returns true for a non-empty connNames; null or empty
        /// objectTypes searches all four types.
        /// </summary>
        internal static bool getMatchInfo(String schemaName, String objectName, DbObjectType[] objectTypes, ArrayList connNames, ref ArrayList dbObjectList)
        {
            bool bRet = false;
            try
            {
                foreach (String s in connNames)
                {
                    if (objectTypes != null && objectTypes.Length > 0)
                    {
                        foreach (DbObjectType objectType in objectTypes)
                        {
                            if (objectType != DbObjectType.COLUMN)
                            {
                                getMatchInfoForConn(schemaName, objectName, objectType, s, ref dbObjectList);
                            }
                        }
                    }
                    else
                    {
                        getMatchInfoForConnAllTypes(schemaName, objectName, s, ref dbObjectList);
                    }
                    bRet = true;
                }
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }
        /// <summary>
        /// Searches TABLE, VIEW, SP and UDF in turn for one connection, appending to the same list.
        /// </summary>
        internal static bool getMatchInfoForConnAllTypes(String schemaName, String objectName, String connName, ref ArrayList dbObjectList)
        {

            bool bRet = false;
            try
            {
                getMatchInfoForConn(schemaName, objectName, DbObjectType.TABLE, connName, ref dbObjectList);
                getMatchInfoForConn(schemaName, objectName, DbObjectType.VIEW, connName, ref dbObjectList);
                getMatchInfoForConn(schemaName, objectName, DbObjectType.SP, connName, ref dbObjectList);
                getMatchInfoForConn(schemaName, objectName, DbObjectType.UDF, connName, ref dbObjectList);

                bRet = false;
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Maps the object type to its schema and name elements and searches only domInstance under
        /// this connection; unlike the dot and bracket lookups it never consults SysCacheInstance.
        /// </summary>
        internal static bool getMatchInfoForConn(String schemaName, String objectName, DbObjectType objectType, String connName, ref ArrayList dbObjectList)
        {
            bool bRet = false;

            try
            {
                String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
                String xPathValueName = null;
                String xPathColumnSchema = null;
                switch (objectType)
                {
                    case DbObjectType.TABLE:
                    case DbObjectType.VIEW: xPathColumnSchema = "TABSCHEMA"; xPathValueName = "TABNAME"; break;
                    case DbObjectType.SP: xPathColumnSchema = "PROCSCHEMA"; xPathValueName = "PROCNAME"; break;
                    case DbObjectType.UDF: xPathColumnSchema = "FUNCSCHEMA"; xPathValueName = "FUNCNAME"; break;
                }


                bRet = getMatchNodes(schemaName, objectName, objectType, xPathColumnSchema, xPathValueName, xPath, ref dbObjectList);
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Same query shape and exact-match filtering as getBracketNodes with processFromCache, but
        /// always against the shared connection catalog, loaded on first use.
        /// </summary>
        internal static bool getMatchNodes(String schemaName, String objectName, DbObjectType objectType, String xPathColumnSchema, String xPathValueName, String xPath, ref ArrayList dbObjectList)
        {
            bool bRet = false;

            try
            {
                String objectNameEmbedChar = "\"";
                String schemaNameEmbedChar = "\"";

                getEmbedChar(schemaName, ref schemaNameEmbedChar);
                getEmbedChar(objectName, ref objectNameEmbedChar);

                if (StringUtil.bIsStringValid(schemaName))
                {
                    xPath = xPath + "/" + objectType + "S/" + objectType + "[starts-with(" + xPathValueName + "," + objectNameEmbedChar + objectName + objectNameEmbedChar + ") and starts-with(" + xPathColumnSchema + "," + schemaNameEmbedChar + schemaName + schemaNameEmbedChar + ")]";
                }
                else
                {
                    xPath = xPath + "/" + objectType + "S/" + objectType + "[starts-with(" + xPathValueName + "," + objectNameEmbedChar + objectName + objectNameEmbedChar + ")]";
                }
                if (domInstance == null)
                {
                    Model model = Model.createMaster(null);
                    domInstance = model.DomInstance;
                }
                XmlNodeList myNodeList = domInstance.SelectNodes(xPath);
                if (myNodeList != null && dbObjectList != null)
                {
                    foreach (XmlNode myNode in myNodeList)
                    {
                        if (myNode == null)
                        {
                            continue;
                        }

                        XmlNode myFixedNode = null;

                        if (StringUtil.bIsStringValid(schemaName))
                        {
                            if (!performEqualityCheck(myNode, xPathColumnSchema, schemaName, ref myFixedNode) || !performEqualityCheck(myNode, xPathValueName, objectName, ref myFixedNode))
                            {
                                myFixedNode = null;
                            }
                        }
                        else
                        {
                            performEqualityCheck(myNode, xPathValueName, objectName, ref myFixedNode);
                        }

                        if (myFixedNode != null)
                        {
                            DbObject dbObject = XmlObjectUtil.setDbObjectFromNode(myFixedNode, xPathValueName);
                            if (dbObject != null)
                            {
                                dbObjectList.Add(dbObject);
                            }
                        }
                    }
                }
                bRet = true;
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Looks up one column by exact XPath equality instead of starts-with, so no trimming
        /// equality pass follows. Example: schema ADM, object EMP and column ID on TABLE give
        /// .../TABLES/TABLE[TABNAME="EMP" and TABSCHEMA="ADM"] then
        /// CacheElem.COLUMNS/CacheElem.COLUMN[COLNAME="ID"].
        /// </summary>
        internal static bool getMatchInfoColumnForConn(String schemaName, String objectName, String columnName, DbObjectType objectType, String connName, ref ArrayList dbObjectList)
        {
            bool bRet = false;

            try
            {
                String xPath = commonXpath + "[@DBCONNNAME=\"" + connName + "\"]";
                String xPathValueName = null;
                String xPathColumnSchema = null;
                String xPathColumnName = "COLNAME";

                switch (objectType)
                {
                    case DbObjectType.TABLE:
                    case DbObjectType.VIEW: xPathColumnSchema = "TABSCHEMA"; xPathValueName = "TABNAME"; break;
                    case DbObjectType.SP: xPathColumnSchema = "PROCSCHEMA"; xPathValueName = "PROCNAME"; break;
                    case DbObjectType.UDF: xPathColumnSchema = "FUNCSCHEMA"; xPathValueName = "FUNCNAME"; break;
                }
                String objectNameEmbedChar = "\"";
                String schemaNameEmbedChar = "\"";
                String columnNameEmbedChar = "\"";

                getEmbedChar(schemaName, ref schemaNameEmbedChar);
                getEmbedChar(objectName, ref objectNameEmbedChar);
                getEmbedChar(columnName, ref columnNameEmbedChar);
                if (StringUtil.bIsStringValid(schemaName) && StringUtil.bIsStringValid(objectName) && StringUtil.bIsStringValid(columnName))
                {
                    // In this branch the column literal is wrapped in columnNameEmbedChar, like
                    // the other names.
                    xPath =
                        xPath + "/" + objectType + "S/" + objectType + "[" + xPathValueName + "=" + objectNameEmbedChar + objectName + objectNameEmbedChar + " and " + xPathColumnSchema + "=" + schemaNameEmbedChar + schemaName + schemaNameEmbedChar + "]/" + CacheElem.COLUMNS + "/" + CacheElem.COLUMN + "[" + xPathColumnName + "=" + columnNameEmbedChar + columnName + columnNameEmbedChar + "]";
                }
                else if (!StringUtil.bIsStringValid(schemaName) && StringUtil.bIsStringValid(objectName) && StringUtil.bIsStringValid(columnName))
                {
                    xPath =
                            xPath + "/" + objectType + "S/" + objectType + "[" + xPathValueName + "=" + objectNameEmbedChar + objectName + objectNameEmbedChar + "]/" + CacheElem.COLUMNS + "/" + CacheElem.COLUMN + "[" + xPathColumnName + "=" + columnNameEmbedChar + columnName + columnNameEmbedChar + "]";
                }

                // If neither branch applied, such as when the object or column name is missing,
                // xPath is still the bare connection filter, so the connection element itself is
                // selected and converted.
                if (domInstance == null)
                {
                    Model model = Model.createMaster(null);
                    domInstance = model.DomInstance;
                }

                XmlNodeList myNodeList = domInstance.SelectNodes(xPath);
                if (myNodeList != null && dbObjectList != null)
                {
                    foreach (XmlNode myNode in myNodeList)
                    {
                        if (myNode != null)
                        {
                            // COLNAME names the element read from each matched column node.
                            DbObject dbObject = XmlObjectUtil.setDbObjectFromNode(myNode, xPathColumnName);

                            if (dbObject != null)
                            {
                                dbObjectList.Add(dbObject);
                            }

                        }

                    }
                }

                bRet = true;
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }
    }
}
