/*
 * Answers catalog lookups from the cached XML model that DataConnectionManager supplies, plus a
 * second per-platform document when a connection reports a known platform. Each public entry point
 * loops over connection names and requested object or routine kinds, then hands off to a worker
 * that builds an XPath rooted at ConnectionRootPath. The XPath narrows candidates with starts-with
 * on schema or name. Survivors are re-checked for an exact, trailing-space-trimmed match and
 * converted by CatalogNodeReader.a into CatalogEntry objects, which are appended to the caller's
 * list. All methods share the static documents and swallow exceptions, reporting them only as a
 * false result.
 */
using System;
using System.Xml;
using System.Collections;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.CacheExport {
    /// <summary>
    /// Holds no instance state; every member is static, so all callers share the same root path and
    /// cached documents within the process.
    /// </summary>
    public class DbObjectFinder {
        /// <summary>
        /// XPath prefix that every query begins with; each worker appends either a DBCONNNAME or a
        /// platform attribute predicate to it. It is not assigned in this class, so it must be set
        /// before any lookup runs.
        /// </summary>
        internal static string ConnectionRootPath;
        /// <summary>
        /// Cached model document, loaded on first use from DataConnectionManager.Document() by
        /// whichever query runs first. Once it is non-null it is never reloaded here, so later
        /// lookups see the same snapshot.
        /// </summary>
        internal static XmlDocument ModelDocument = null;
        /// <summary>
        /// Per-platform catalog consulted after the model lookup. It is not assigned in this class;
        /// while it is null, QueryRoutinesInDocument and QueryObjectsInDocument return false
        /// without adding anything.
        /// </summary>
        internal static XmlDocument PlatformDocument = null;
        public DbObjectFinder() {
        }
        /// <summary>
        /// For each connection, lists objects of the requested kinds whose schema starts with the
        /// given prefix, then runs a column pass over all connections. A null or empty type array
        /// means the four kinds TABLE, VIEW, PROCEDURE and FUNCTION. Returns true unless an
        /// exception escapes, for example a null connection list.
        /// </summary>
        internal static bool CollectObjectsForSchemas(string schema, DbObjectType[] objectTypes, ArrayList connectionNames, ref ArrayList results) {
            bool success = false;
            try {
                DbObjectType objectType = DbObjectType.UNKNOWN;
                DbObjectType[] types = null;
                string connectionName = null;
                IEnumerator enumerator = connectionNames.GetEnumerator();
                while (enumerator.MoveNext()) {
                    connectionName = (string)enumerator.Current;
                    // Unlike CollectObjectsOfTypesForNames, entries equal to UNKNOWN are not
                    // skipped here; they are passed through to CollectObjectsOfType.
                    if (objectTypes == null || objectTypes.Length == 0) {
                        CollectObjectsOfType(schema, DbObjectType.TABLE, connectionName, ref results);
                        CollectObjectsOfType(schema, DbObjectType.VIEW, connectionName, ref results);
                        CollectObjectsOfType(schema, DbObjectType.PROCEDURE, connectionName, ref results);
                        CollectObjectsOfType(schema, DbObjectType.FUNCTION, connectionName, ref results);
                    } else {
                        types = objectTypes;
                        for (int index = 0; index < types.Length; index++) {
                            objectType = types[index];
                            CollectObjectsOfType(schema, objectType, connectionName, ref results);
                        }
                    }
                }
                // Runs once after the connection loop, with a null name and the same type list, so
                // column entries are appended to the same results list as the object entries found
                // above.
                CollectNamedObjectsOfTypes(schema, null, objectTypes, connectionNames, ref results);
                success = true;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Runs the column lookup for all four object kinds on one connection, in table, view,
        /// procedure, function order. Failures inside each CollectColumns call are caught there and
        /// do not stop the later calls.
        /// </summary>
        internal static bool CollectAllObjectTypes(string schema, string name, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                CollectColumns(schema, name, DbObjectType.TABLE, connectionName, ref results);
                CollectColumns(schema, name, DbObjectType.VIEW, connectionName, ref results);
                CollectColumns(schema, name, DbObjectType.PROCEDURE, connectionName, ref results);
                CollectColumns(schema, name, DbObjectType.FUNCTION, connectionName, ref results);
                success = false;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Per connection, gathers columns either for every kind, when no types are given, or for
        /// each listed type. The result becomes true once any connection has been visited, so an
        /// empty connection list yields false. The return values of the inner calls are ignored.
        /// </summary>
        internal static bool CollectNamedObjectsOfTypes(string schema, string name, DbObjectType[] objectTypes, ArrayList connectionNames, ref ArrayList results) {
            bool success = false;
            try {
                DbObjectType objectType = DbObjectType.UNKNOWN;
                DbObjectType[] types = null;
                string connectionName = null;
                IEnumerator enumerator = connectionNames.GetEnumerator();
                while (enumerator.MoveNext()) {
                    connectionName = (string)enumerator.Current;
                    if (objectTypes == null || objectTypes.Length == 0) {
                        CollectAllObjectTypes(schema, name, connectionName, ref results);
                    } else {
                        types = objectTypes;
                        for (int index = 0; index < types.Length; index++) {
                            objectType = types[index];
                            CollectColumns(schema, name, objectType, connectionName, ref results);
                        }
                    }
                    success = true;
                }
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Routine counterpart of CollectNamedObjectsOfTypes. With no routine types it asks for
        /// procedures and functions; otherwise it queries each listed type per connection. It
        /// becomes true after the first connection is visited.
        /// </summary>
        internal static bool CollectRoutinesOfTypes(string schema, string name, RoutineType[] routineTypes, ArrayList connectionNames, ref ArrayList results) {
            bool success = false;
            try {
                RoutineType routineType = RoutineType.UNKNOWN;
                RoutineType[] types = null;
                string connectionName = null;
                IEnumerator enumerator = connectionNames.GetEnumerator();
                while (enumerator.MoveNext()) {
                    connectionName = (string)enumerator.Current;
                    if (routineTypes == null || routineTypes.Length == 0) {
                        CollectAllRoutines(schema, name, connectionName, ref results);
                    } else {
                        types = routineTypes;
                        for (int index = 0; index < types.Length; index++) {
                            routineType = types[index];
                            CollectRoutinesForConnection(schema, name, routineType, connectionName, ref results);
                        }
                    }
                    success = true;
                }
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Looks up routines on one connection in two passes: the model document keyed by
        /// DBCONNNAME, then the platform document keyed by platform. Both passes append to the same
        /// list. The returned value reflects only the last pass that ran. The connection name is
        /// placed inside double quotes, so it must not itself contain a double quote.
        /// </summary>
        internal static bool CollectRoutinesForConnection(string schema, string name, RoutineType routineType, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                string path = ConnectionRootPath + "[@DBCONNNAME=\"" + connectionName + "\"]";
                string nameColumn = null;
                string schemaColumn = null;
                // Only PROCEDURE and FUNCTION map to element names; any other routine type leaves
                // both column names null.
                switch (routineType) {
                    case RoutineType.PROCEDURE:
                        schemaColumn = "PROCSCHEMA";
                        nameColumn = "PROCNAME";
                        break;

                    case RoutineType.FUNCTION:
                        schemaColumn = "FUNCSCHEMA";
                        nameColumn = "FUNCNAME";
                        break;

                    default:
                        break;
                }
                success = QueryRoutinesCached(schema, name, routineType, schemaColumn, nameColumn, path, ref results);
                // The platform pass happens only when ParseConnection returns settings and the
                // platform is not UNKNOWN. Otherwise the model pass alone decides the result.
                DataConnectionManager manager = DataConnectionManager.GetInstance(null);
                ConnectionSettings settings = manager.ParseConnection(connectionName);
                if (settings != null) {
                    DbPlatformName platform = settings.a();
                    if (platform != DbPlatformName.UNKNOWN) {
                        // The path is rebuilt from the root rather than extended, so the platform
                        // query ignores the connection name and matches on the platform attribute
                        // instead. Example: a platform whose string form is DB2 gives
                        // root[@<COL_PLATFORM>="DB2"].
                        path = ConnectionRootPath + "[@" + CacheElem.COL_PLATFORM.ToString() + "=\"" + platform.ToString() + "\"]";
                        success = QueryRoutinesInDocument(PlatformDocument, schema, name, routineType, schemaColumn, nameColumn, path, ref results);
                    }
                }
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Chooses the quote that wraps a value inside an XPath string literal, since XPath 1.0
        /// literals have no escape for their own quote character. If the value contains a double
        /// quote, the delimiter becomes a single quote; otherwise the caller's default is left as
        /// is. Example: O"Neil becomes 'O"Neil'. Returns false without touching the delimiter when
        /// StringHelper.b(value) does not hold.
        /// </summary>
        internal static bool TryGetQuoteDelimiter(string value, ref string delimiter) {
            bool success = false;
            try {
                if (!StringHelper.b(value)) {
                    return success;
                }
                if (value.IndexOf("\"") >= 0) {
                    delimiter = "'";
                }
                success = true;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Makes sure ModelDocument is loaded, then runs the routine query against it. It shares
        /// the lazy-load step with the other cached query methods.
        /// </summary>
        internal static bool QueryRoutinesCached(string schema, string name, RoutineType routineType, string schemaColumn, string nameColumn, string path, ref ArrayList results) {
            if (ModelDocument == null) {
                DataConnectionManager manager = DataConnectionManager.GetInstance(null);
                ModelDocument = manager.Document();
            }
            return QueryRoutinesInDocument(ModelDocument, schema, name, routineType, schemaColumn, nameColumn, path, ref results);
        }
        /// <summary>
        /// Appends a step named after the routine type, with the type's name plus "S" as the
        /// container. Example: PROCEDURE, name "EMP" gives
        /// path/PROCEDURES/PROCEDURE[starts-with(PROCNAME,"EMP")]. The schema prefix is added to
        /// the predicate only when StringHelper.b(schema) holds.
        /// </summary>
        internal static bool QueryRoutinesInDocument(XmlDocument document, string schema, string name, RoutineType routineType, string schemaColumn, string nameColumn, string path, ref ArrayList results) {
            bool success = false;
            try {
                if (document == null) {
                    return success;
                }
                string nameDelimiter = "\"";
                string schemaDelimiter = "\"";
                TryGetQuoteDelimiter(schema, ref schemaDelimiter);
                TryGetQuoteDelimiter(name, ref nameDelimiter);
                if (!StringHelper.b(schema)) {
                    path += "/" + routineType.ToString() + "S/" + routineType.ToString() + "[starts-with(" + nameColumn + "," + nameDelimiter + name + nameDelimiter + ")]";
                } else {
                    path += "/" + routineType.ToString() + "S/" + routineType.ToString() + "[starts-with(" + nameColumn + "," + nameDelimiter + name + nameDelimiter + ") and starts-with(" + schemaColumn + "," + schemaDelimiter + schema + schemaDelimiter + ")]";
                }
                // starts-with only narrows the set; for example, "EMP" also selects "EMPLOYEE".
                // SelectRoutineNodes then keeps nodes whose child text equals the value exactly.
                success = SelectRoutineNodes(document, path, schema, name, schemaColumn, nameColumn, ref results);
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Runs the XPath, filters each hit through FindChildNodeMatching, and converts survivors
        /// with CatalogNodeReader.a using the name column. Returns false when the document or
        /// results list is null, and true once the loop finishes, even if nothing was added.
        /// </summary>
        internal static bool SelectRoutineNodes(XmlDocument document, string xpath, string schema, string name, string schemaColumn, string nameColumn, ref ArrayList results) {
            bool success = false;
            try {
                if (document == null) {
                    return success;
                }
                if (results == null) {
                    return success;
                }
                XmlNodeList nodes = null;
                XmlNode node = null;
                XmlNode match = null;
                CatalogEntry entry = null;
                nodes = document.SelectNodes(xpath);
                if (nodes == null) {
                    success = true;
                    return success;
                }
                IEnumerator enumerator = nodes.GetEnumerator();
                while (enumerator.MoveNext()) {
                    node = (XmlNode)enumerator.Current;
                    if (node == null) {
                        continue;
                    }
                    // Reset for each node because FindChildNodeMatching never clears match on a
                    // mismatch; otherwise an earlier node's match would be reused.
                    match = null;
                    if (StringHelper.b(schema)) {
                        FindChildNodeMatching(node, schemaColumn, schema, ref match);
                        if (StringHelper.b(name) && !FindChildNodeMatching(node, nameColumn, name, ref match)) {
                            match = null;
                        }
                    } else {
                        FindChildNodeMatching(node, nameColumn, name, ref match);
                    }
                    if (match == null) {
                        continue;
                    }
                    // The entry is built from the matched object node, reading the element named
                    // by nameColumn, and is skipped when the reader returns null.
                    entry = CatalogNodeReader.a(match, nameColumn);
                    if (entry == null) {
                        continue;
                    }
                    results.Add(entry);
                }
                success = true;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Fixed sequence of procedure then function lookups for one connection, both appending to
        /// the same list.
        /// </summary>
        internal static bool CollectAllRoutines(string schema, string name, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                CollectRoutinesForConnection(schema, name, RoutineType.PROCEDURE, connectionName, ref results);
                CollectRoutinesForConnection(schema, name, RoutineType.FUNCTION, connectionName, ref results);
                success = false;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Selects the column elements beneath matching objects:
        /// &lt;TYPE&gt;S/&lt;TYPE&gt;[...]/&lt;ANY_ANY_COLSET&gt;/&lt;INDEXED_COLUMN&gt;. Entries
        /// are built with COLNAME as the name element. Example: TABLE, schema "HR", name "EMP"
        /// gives TABLES/TABLE[starts-with(TABNAME,"EMP") and starts-with(TABSCHEMA,"HR")] followed
        /// by the column steps. Only the model document is searched; there is no platform pass.
        /// </summary>
        internal static bool CollectColumns(string schema, string name, DbObjectType objectType, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                string path = ConnectionRootPath + "[@DBCONNNAME=\"" + connectionName + "\"]";
                string nameColumn = null;
                string schemaColumn = null;
                string columnNameElement = "COLNAME";
                switch (objectType) {
                    case DbObjectType.TABLE:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.VIEW:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.PROCEDURE:
                        schemaColumn = "PROCSCHEMA";
                        nameColumn = "PROCNAME";
                        break;

                    case DbObjectType.FUNCTION:
                        schemaColumn = "FUNCSCHEMA";
                        nameColumn = "FUNCNAME";
                        break;

                    default:
                        break;
                }
                string schemaDelimiter = "\"";
                string nameDelimiter = "\"";
                TryGetQuoteDelimiter(name, ref nameDelimiter);
                TryGetQuoteDelimiter(schema, ref schemaDelimiter);
                if (StringHelper.b(name)) {
                    path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[starts-with(" + nameColumn + "," + nameDelimiter + name + nameDelimiter + ") and starts-with(" + schemaColumn + "," + schemaDelimiter + schema + schemaDelimiter + ")]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString();
                } else {
                    path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[starts-with(" + nameColumn + "," + schemaDelimiter + schema + schemaDelimiter + ")]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString();
                }
                if (ModelDocument == null) {
                    DataConnectionManager manager = DataConnectionManager.GetInstance(null);
                    ModelDocument = manager.Document();
                }
                // Selection is evaluated from the document root, so the connection predicate from
                // ConnectionRootPath restricts hits to this connection's subtree.
                XmlNodeList nodes = ModelDocument.SelectNodes(path);
                CatalogEntry entry = null;
                XmlNode match = null;
                XmlNode node = null;
                if (nodes == null) {
                    success = true;
                    return success;
                }
                // A null results list returns true here, whereas SelectRoutineNodes returns false
                // for the same input.
                if (results == null) {
                    success = true;
                    return success;
                }
                IEnumerator enumerator = nodes.GetEnumerator();
                while (enumerator.MoveNext()) {
                    node = (XmlNode)enumerator.Current;
                    if (node == null) {
                        continue;
                    }
                    match = null;
                    if (StringHelper.b(name)) {
                        FindChildNodeMatching(node, schemaColumn, schema, ref match);
                        if (!FindChildNodeMatching(node, nameColumn, name, ref match)) {
                            match = null;
                        }
                    } else {
                        FindChildNodeMatching(node, nameColumn, schema, ref match);
                    }
                    if (match == null) {
                        continue;
                    }
                    // COLNAME is read from the matched node to label each entry with the column
                    // name.
                    entry = CatalogNodeReader.a(match, columnNameElement);
                    if (entry == null) {
                        continue;
                    }
                    results.Add(entry);
                }
                success = true;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Lists objects of one kind on one connection whose schema starts with the given prefix.
        /// The model document is queried first; the platform document follows when the connection
        /// reports a known platform. As with routines, the return value reflects only the last
        /// query run.
        /// </summary>
        internal static bool CollectObjectsOfType(string schema, DbObjectType objectType, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                string path = ConnectionRootPath + "[@DBCONNNAME=\"" + connectionName + "\"]";
                string nameColumn = null;
                string schemaColumn = null;
                switch (objectType) {
                    case DbObjectType.TABLE:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.VIEW:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.PROCEDURE:
                        schemaColumn = "PROCSCHEMA";
                        nameColumn = "PROCNAME";
                        break;

                    case DbObjectType.FUNCTION:
                        schemaColumn = "FUNCSCHEMA";
                        nameColumn = "FUNCNAME";
                        break;

                    default:
                        break;
                }
                // The model pass always runs first, so model entries precede platform entries in
                // results.
                success = QueryObjectsCached(schema, objectType, schemaColumn, nameColumn, path, ref results);
                DataConnectionManager manager = DataConnectionManager.GetInstance(null);
                ConnectionSettings settings = manager.ParseConnection(connectionName);
                if (settings != null) {
                    DbPlatformName platform = settings.a();
                    if (platform != DbPlatformName.UNKNOWN) {
                        // The platform path replaces the connection-keyed path entirely, matching
                        // on the platform attribute.
                        path = ConnectionRootPath + "[@" + CacheElem.COL_PLATFORM.ToString() + "=\"" + platform.ToString() + "\"]";
                        success = QueryObjectsInDocument(PlatformDocument, schema, objectType, schemaColumn, nameColumn, path, ref results);
                    }
                }
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Lazily loads ModelDocument, then delegates to QueryObjectsInDocument with it.
        /// </summary>
        internal static bool QueryObjectsCached(string schema, DbObjectType objectType, string schemaColumn, string nameColumn, string path, ref ArrayList results) {
            if (ModelDocument == null) {
                DataConnectionManager manager = DataConnectionManager.GetInstance(null);
                ModelDocument = manager.Document();
            }
            return QueryObjectsInDocument(ModelDocument, schema, objectType, schemaColumn, nameColumn, path, ref results);
        }
        /// <summary>
        /// Filters only by schema, never by name. Example: schema "HR" selects TABSCHEMA values
        /// "HR", "HR   " and "HRX" via starts-with. The exact re-check keeps "HR" and "HR   ",
        /// because trailing spaces are trimmed, and drops "HRX". Each kept node yields an entry
        /// labelled from nameColumn. Returns false on a null document.
        /// </summary>
        internal static bool QueryObjectsInDocument(XmlDocument document, string schema, DbObjectType objectType, string schemaColumn, string nameColumn, string path, ref ArrayList results) {
            bool success = false;
            try {
                if (document == null) {
                    return success;
                }
                string delimiter = "\"";
                TryGetQuoteDelimiter(schema, ref delimiter);
                path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[starts-with(" + schemaColumn + "," + delimiter + schema + delimiter + ")]";
                XmlNodeList nodes = document.SelectNodes(path);
                if (nodes == null) {
                    success = true;
                    return success;
                }
                if (results == null) {
                    success = true;
                    return success;
                }
                IEnumerator enumerator = nodes.GetEnumerator();
                while (enumerator.MoveNext()) {
                    // No null check is made on the node here; FindChildNodeMatching returns false
                    // for a null node, so such an item is skipped through match staying null.
                    XmlNode node = (XmlNode)enumerator.Current;
                    XmlNode match = null;
                    FindChildNodeMatching(node, schemaColumn, schema, ref match);
                    if (match == null) {
                        continue;
                    }
                    CatalogEntry entry = CatalogNodeReader.a(match, nameColumn);
                    if (entry == null) {
                        continue;
                    }
                    results.Add(entry);
                }
                success = true;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Evaluates childPath relative to node and compares only the first result's text, after
        /// trimming trailing spaces, to value. The comparison uses String.Compare, which is
        /// case-sensitive and culture-aware. On a match, it sets match to the parent node passed
        /// in, not the child, and returns true. It never clears match otherwise. It returns false
        /// when either string fails StringHelper.b or the node is null.
        /// </summary>
        internal static bool FindChildNodeMatching(XmlNode node, string childPath, string value, ref XmlNode match) {
            bool found = false;
            try {
                if (!StringHelper.b(childPath)) {
                    return found;
                }
                if (!StringHelper.b(value)) {
                    return found;
                }
                if (node == null) {
                    return found;
                }
                string xpath = childPath;
                XmlNode child = node.SelectSingleNode(xpath);
                if (child != null) {
                    if (StringHelper.b(child.InnerText)) {
                        string text = child.InnerText;
                        // Only the space character is trimmed, and only at the end. Example: "EMP
                        // " equals "EMP", while " EMP" and "EMP\t" do not.
                        char[] trimChars = new char[1];
                        trimChars[0] = ' ';
                        string trimmed = text.TrimEnd(trimChars);
                        if (String.Compare(trimmed, value) == 0) {
                            match = node;
                            found = true;
                        }
                    }
                }
            } catch {
                found = false;
            }
            return found;
        }
        /// <summary>
        /// Per connection, looks up objects by schema and name prefix, for all four kinds when no
        /// types are given, otherwise for each listed type. UNKNOWN entries are skipped. Returns
        /// true once any connection has been visited.
        /// </summary>
        internal static bool CollectObjectsOfTypesForNames(string schema, string name, DbObjectType[] objectTypes, ArrayList connectionNames, ref ArrayList results) {
            bool success = false;
            try {
                DbObjectType objectType = DbObjectType.UNKNOWN;
                DbObjectType[] types = null;
                string connectionName = null;
                IEnumerator enumerator = connectionNames.GetEnumerator();
                while (enumerator.MoveNext()) {
                    connectionName = (string)enumerator.Current;
                    if (objectTypes == null || objectTypes.Length == 0) {
                        CollectAllObjectKinds(schema, name, connectionName, ref results);
                    } else {
                        types = objectTypes;
                        for (int index = 0; index < types.Length; index++) {
                            objectType = types[index];
                            // UNKNOWN has no element mapping in the worker's switch, so it is
                            // filtered out before the call.
                            if (objectType == DbObjectType.UNKNOWN) {
                                continue;
                            }
                            CollectObjectsOfTypeForName(schema, name, objectType, connectionName, ref results);
                        }
                    }
                    success = true;
                }
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Fixed table, view, procedure, function sequence for one connection. Each call catches
        /// its own failures, so one kind's error does not stop the next.
        /// </summary>
        internal static bool CollectAllObjectKinds(string schema, string name, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                CollectObjectsOfTypeForName(schema, name, DbObjectType.TABLE, connectionName, ref results);
                CollectObjectsOfTypeForName(schema, name, DbObjectType.VIEW, connectionName, ref results);
                CollectObjectsOfTypeForName(schema, name, DbObjectType.PROCEDURE, connectionName, ref results);
                CollectObjectsOfTypeForName(schema, name, DbObjectType.FUNCTION, connectionName, ref results);
                success = false;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Maps the object kind to its schema and name element names, then queries only the model
        /// document; unlike CollectObjectsOfType there is no platform pass. Types outside the four
        /// kinds leave both element names null.
        /// </summary>
        internal static bool CollectObjectsOfTypeForName(string schema, string name, DbObjectType objectType, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                string path = ConnectionRootPath + "[@DBCONNNAME=\"" + connectionName + "\"]";
                string nameColumn = null;
                string schemaColumn = null;
                switch (objectType) {
                    case DbObjectType.TABLE:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.VIEW:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.PROCEDURE:
                        schemaColumn = "PROCSCHEMA";
                        nameColumn = "PROCNAME";
                        break;

                    case DbObjectType.FUNCTION:
                        schemaColumn = "FUNCSCHEMA";
                        nameColumn = "FUNCNAME";
                        break;

                    default:
                        break;
                }
                success = QueryTypedObjectsCached(schema, name, objectType, schemaColumn, nameColumn, path, ref results);
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Builds &lt;TYPE&gt;S/&lt;TYPE&gt;[starts-with(name)] and adds the schema prefix when
        /// StringHelper.b(schema) holds. It loads the model document if needed, then keeps nodes
        /// confirmed by FindChildNodeMatching. Example: VIEW, schema "HR", name "V" gives
        /// VIEWS/VIEW[starts-with(TABNAME,"V") and starts-with(TABSCHEMA,"HR")]. Returns true after
        /// the loop, or immediately when results is null.
        /// </summary>
        internal static bool QueryTypedObjectsCached(string schema, string name, DbObjectType objectType, string schemaColumn, string nameColumn, string path, ref ArrayList results) {
            bool success = false;
            try {
                string nameDelimiter = "\"";
                string schemaDelimiter = "\"";
                TryGetQuoteDelimiter(schema, ref schemaDelimiter);
                TryGetQuoteDelimiter(name, ref nameDelimiter);
                if (StringHelper.b(schema)) {
                    path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[starts-with(" + nameColumn + "," + nameDelimiter + name + nameDelimiter + ") and starts-with(" + schemaColumn + "," + schemaDelimiter + schema + schemaDelimiter + ")]";
                } else {
                    path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[starts-with(" + nameColumn + "," + nameDelimiter + name + nameDelimiter + ")]";
                }
                if (ModelDocument == null) {
                    DataConnectionManager manager = DataConnectionManager.GetInstance(null);
                    ModelDocument = manager.Document();
                }
                XmlNodeList nodes = ModelDocument.SelectNodes(path);
                if (nodes == null) {
                    success = true;
                    return success;
                }
                if (results == null) {
                    success = true;
                    return success;
                }
                IEnumerator enumerator = nodes.GetEnumerator();
                while (enumerator.MoveNext()) {
                    XmlNode node = (XmlNode)enumerator.Current;
                    if (node == null) {
                        continue;
                    }
                    // Declared inside the loop, so each node starts with no match.
                    XmlNode match = null;
                    if (StringHelper.b(schema)) {
                        FindChildNodeMatching(node, schemaColumn, schema, ref match);
                        if (StringHelper.b(name) && !FindChildNodeMatching(node, nameColumn, name, ref match)) {
                            match = null;
                        }
                    } else {
                        FindChildNodeMatching(node, nameColumn, name, ref match);
                    }
                    if (match == null) {
                        continue;
                    }
                    // The entry is labelled from the object's name element, not from a column.
                    CatalogEntry entry = CatalogNodeReader.a(match, nameColumn);
                    if (entry == null) {
                        continue;
                    }
                    results.Add(entry);
                }
                success = true;
            } catch {
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Finds column nodes using exact equality predicates rather than starts-with, so no
        /// trimmed re-check follows. The branch depends on which of schema, table and column pass
        /// StringHelper.b. Example: TABLE, "HR", "EMP", "ID" gives TABLES/TABLE[TABNAME="EMP" and
        /// TABSCHEMA="HR"]/&lt;ANY_ANY_COLSET&gt;/&lt;INDEXED_COLUMN&gt;[COLNAME="ID"]. When
        /// neither schema nor table passes, the path stays at the connection element itself.
        /// </summary>
        internal static bool QueryColumnsCached(string schema, string tableName, string columnName, DbObjectType objectType, string connectionName, ref ArrayList results) {
            bool success = false;
            try {
                string path = ConnectionRootPath + "[@DBCONNNAME=\"" + connectionName + "\"]";
                string nameColumn = null;
                string schemaColumn = null;
                string columnNameElement = "COLNAME";
                switch (objectType) {
                    case DbObjectType.TABLE:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.VIEW:
                        schemaColumn = "TABSCHEMA";
                        nameColumn = "TABNAME";
                        break;

                    case DbObjectType.PROCEDURE:
                        schemaColumn = "PROCSCHEMA";
                        nameColumn = "PROCNAME";
                        break;

                    case DbObjectType.FUNCTION:
                        schemaColumn = "FUNCSCHEMA";
                        nameColumn = "FUNCNAME";
                        break;

                    default:
                        break;
                }
                string tableDelimiter = "\"";
                string schemaDelimiter = "\"";
                string columnDelimiter = "\"";
                // Each value gets its own delimiter, so a schema containing a double quote can be
                // wrapped in single quotes while the table name keeps double quotes.
                TryGetQuoteDelimiter(schema, ref schemaDelimiter);
                TryGetQuoteDelimiter(tableName, ref tableDelimiter);
                TryGetQuoteDelimiter(columnName, ref columnDelimiter);
                if (StringHelper.b(schema)) {
                    if (StringHelper.b(tableName)) {
                        if (StringHelper.b(columnName)) {
                            path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + nameColumn + "=" + tableDelimiter + tableName + tableDelimiter + " and " + schemaColumn + "=" + schemaDelimiter + schema + schemaDelimiter + "]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString() + "[" + columnNameElement + "=" + columnDelimiter + columnName + columnDelimiter + "]";
                        } else {
                            path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + nameColumn + "=" + tableDelimiter + tableName + tableDelimiter + " and " + schemaColumn + "=" + schemaDelimiter + schema + schemaDelimiter + "]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString();
                        }
                    } else {
                        if (StringHelper.b(columnName)) {
                            path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + schemaColumn + "=" + schemaDelimiter + schema + schemaDelimiter + "]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString() + "[" + columnNameElement + "=" + columnDelimiter + columnName + columnDelimiter + "]";
                        } else {
                            path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + schemaColumn + "=" + schemaDelimiter + schema + schemaDelimiter + "]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString();
                        }
                    }
                } else if (StringHelper.b(tableName)) {
                    if (StringHelper.b(columnName)) {
                        path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + nameColumn + "=" + tableDelimiter + tableName + tableDelimiter + "]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString() + "[" + columnNameElement + "=" + columnDelimiter + columnName + columnDelimiter + "]";
                    } else {
                        path = path + "/" + objectType.ToString() + "S/" + objectType.ToString() + "[" + nameColumn + "=" + tableDelimiter + tableName + tableDelimiter + "]/" + CacheElem.ANY_ANY_COLSET.ToString() + "/" + CacheElem.INDEXED_COLUMN.ToString();
                    }
                }
                if (ModelDocument == null) {
                    DataConnectionManager manager = DataConnectionManager.GetInstance(null);
                    ModelDocument = manager.Document();
                }
                // The model document is the only source here; the platform document is never
                // consulted for column lookups.
                XmlNodeList nodes = ModelDocument.SelectNodes(path);
                CatalogEntry entry = null;
                XmlNode node = null;
                if (nodes == null) {
                    success = true;
                    return success;
                }
                if (results == null) {
                    success = true;
                    return success;
                }
                IEnumerator enumerator = nodes.GetEnumerator();
                while (enumerator.MoveNext()) {
                    node = (XmlNode)enumerator.Current;
                    if (node == null) {
                        continue;
                    }
                    // Each selected node is converted directly, reading COLNAME, because the XPath
                    // equality tests already did the filtering that the other methods leave to
                    // FindChildNodeMatching.
                    entry = CatalogNodeReader.a(node, columnNameElement);
                    if (entry == null) {
                        continue;
                    }
                    results.Add(entry);
                }
                success = true;
            } catch {
                success = false;
            }
            return success;
        }
    }
}
