/*
 * Gives a DB2 connection's SQL editor and data designers their analysis services: finding tables,
 * views and routines whose names match what is typed, checking statements against the server,
 * reading a SELECT's result-set columns and building parameter lists. Setting ConnXML parses the
 * connection description and fills ConnectionName and DefaultSchemaName, which every model and VS
 * cache lookup then uses. One DB2Connection is kept in m_currentConn; OpenTheConnection creates
 * and opens it only when none is held, and CloseTheConnection drops it. ValidateSQL closes it
 * afterwards unless told not to. Parsed tables, views and routines are kept in SortedList caches
 * keyed by full name, so repeated lookups skip the model. Failures are reported through LastError
 * and the error output parameters, and through message boxes when the display flags allow.
 */
using System;
using System.Collections;
using System.Text;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using System.Collections.Generic;
using System.Xml;
using System.IO;
/// <summary>
/// Implements the LandaNexQLAnalyzer abstract class.
/// </summary>
namespace IBM.Data.Tools.db2vcmui.nongui
{
    using System.Windows.Forms;
    using IBM.Data.Tools.db2vmdlx;
    using System.Data;
    using IBM.Data.DB2;
    using IBM.Data.Tools.db2vcmui.gui;
    using IBM.Data.Tools.GUI.Designers;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    /// <summary>
    /// Overrides the finder, validation, result-set and parameter members of LandaNexQLAnalyzer,
    /// answering them from the model caches or from a live DB2 connection.
    /// </summary>
    public class DB2SQLParserAnalyzer : LandaNexQLAnalyzer
    {
        // Since this object is also used by the .NET data designer to do its SQL analysis, it's
        // better to have one connection and leave it open, so it won't slow down the tool when it's
        // analyzing the SQL statements
        public const string DEFAULT_PNAME = "Param_";
        private const int DEFAULT_SQL_PARAM_LENGTH = 8;
        /// <summary>
        /// The connection that validation, result-set and parameter methods share. It is null while
        /// closed, OpenTheConnection creates it only when it is null, and CloseTheConnection sets
        /// it back to null even when Close throws.
        /// </summary>
        private DB2Connection m_currentConn = null;
        // This is the cache that we maintained for the databse model so that we don't have to load it every
        // time when we need an analyse (each object is in the format of DB2SQLParserTableClass)
        public SortedList ListOfModelTablesSortedList = null;
        /// <summary>
        /// Views keyed by FullName, filled by loadUpTheViews and searched by alias in aliasLookUp
        /// after the table cache misses.
        /// </summary>
        public SortedList ListOfModelViewsSortedList = null;
        /// <summary>
        /// LoadUpTheSchema looks schemas up here by their formatted name and, on a hit, returns the
        /// stored ArrayList without reading the model.
        /// </summary>
        public SortedList ListOfSchemas = null;
        /// <summary>
        /// Routines keyed by FullName, or by the combined schema and routine name in
        /// functionLookUp; each value is an ArrayList of overloads sharing that key.
        /// </summary>
        public SortedList ListOfModelFunctionsSortedList = null;

        /// <summary>
        /// The raw connection description. Only the ConnXML setter writes it, and that setter also
        /// derives m_connectionName, DefaultSchemaName and ModelConnObject from it.
        /// </summary>
        private string m_connXML;
        private string m_connectionName;
        /// <summary>
        /// Filled from the connection's DefaultOwner. LookUpTheModelForTableOrView, aliasLookUp and
        /// functionLookUp use it in place of a blank schema, and the finders prefix it to a
        /// single-part name.
        /// </summary>
        public string DefaultSchemaName = null; // the schema name, can be null

        /// <summary>
        /// Created in internalInitialization and queried whenever the VS cache lookups give no
        /// match.
        /// </summary>
        public Model ModelMaster = null;
        /// <summary>
        /// Parsed from ConnXML, and null when parsing fails. FunctionFinder hands it to each
        /// UDFObject and StoredProcObject it builds.
        /// </summary>
        public ModelConn ModelConnObject = null;
        public SqlType SQLStmntType = SqlType.UNKNOWN;

		/// <summary>
		/// Read and written through the DontDisplaySQLError override.
		/// </summary>
		public bool m_dontDisplaySQLError = false; // just from vs2003, used to let sql parser know not to display any messages to the screen

		/// <summary>
		/// These three fields steer result-table naming in GetTheSelectResultSetColumns.
		/// m_datatsetTblName is used only when m_connStr equals the connection string in ConnXML
		/// and m_daSelectStmt is "Text".
		/// </summary>
		public string m_daSelectStmt = null;
		public string m_datatsetTblName = null;
		public string m_connStr = null;

        /// <summary>
        /// Schema names are matched exactly and case-sensitively, so "sysibm" returns false.
        /// schemaName must not be null, because Equals is called on it.
        /// </summary>
        public static bool IsSystemSchema(string schemaName)
        {
            return schemaName.Equals("SYSIBM") // Common TABLEs 
            || schemaName.Equals("SYSCAT")       // Catalog view schema
            || schemaName.Equals("SYSSTAT")      // Statistisc view schema
            || schemaName.Equals("SYSPROC")      // Procedure user of List Prcs
            || schemaName.Equals("SYSSTAT")      // User of List Tables
            || schemaName.Equals("SYSPROC")      // User of List Views
            || schemaName.Equals("SYSFUN")       // System functions schema
            || schemaName.Equals("SYSROUTINE")   // Routines in PARMLIST table
            || schemaName.Equals("XUDFS")        // Examples
            || schemaName.Equals("NULLID")
            || schemaName.Equals("SQLJ")         // Procedure schema
            || schemaName.Equals("SYSTOOLS")     // For Adminstration Tools
            || schemaName.Equals("SYSXML")       // Common XML extenders
            ;
        }
		
        public override bool DontDisplaySQLError 
        {
            get { return m_dontDisplaySQLError; }
            set { m_dontDisplaySQLError = value; }
        }
        /// <summary>
        /// Read by the three-argument ValidateSQL. When true, the shared connection is closed after
        /// each validation. Set it to false to keep the connection open across validations.
        /// </summary>
        public bool CloseTheConnectionAfterValidateSQL = true;

        /// <summary>
        /// Leaves ConnXML, ConnectionName and DefaultSchemaName null until ConnXML is assigned.
        /// </summary>
        public DB2SQLParserAnalyzer():base()
        {
            internalInitialization(null);
        }

        /// <summary>
        /// A null or blank connXML gives the same state as the parameterless constructor, because
        /// internalInitialization assigns ConnXML only for non-blank text.
        /// </summary>
        public DB2SQLParserAnalyzer(string connXML)
            : base()
        {
            internalInitialization(connXML);
        }

        /// <summary>
        /// Returns UDFObject and StoredProcObject wrappers for routines matching token. It returns
        /// null for a blank token, and also when neither the VS cache nor ModelMaster yields a
        /// match list.
        /// </summary>
        public override ArrayList FunctionFinder(string token)
        {
            if (token == null || token.Trim().Length == 0)
            {
                return null;
            }
            ArrayList myMatches = null;
            RoutineType[] rTypes = new RoutineType[] { RoutineType.UDF, RoutineType.SP };
            // Stays 0 unless the analyzer is hosted by an IBMVSDesignerView whose input's parent
            // DataConn carries a VS connection instance.
            IBM.Data.Tools.Utilities.Common.FormatFlags m_ff = 0;
            if (this.Parent != null)
            {
                IBMVSDesignerView vdView = this.Parent as IBMVSDesignerView;
                if (vdView != null)
                {
                    IBM.Data.Tools.BravoZa.DataConn conn = vdView.ParentDesigner.InputObject.Parent as IBM.Data.Tools.BravoZa.DataConn;
                    if (conn != null && conn.VsConnInst != null)
                    {
                        m_ff = conn.VsConnInst.GetFormatFlags();
                    }
                }
            }
            // The VS cache bracket match is tried first, using the designer's format flags.
            VSCache.Model m = VSCache.Model.createMaster();
            if (!m.getBracketMatchList(token, this.ConnectionName, rTypes, m_ff, out myMatches))
            {
                // Fallback: only a token that parses into exactly one identifier is combined with
                // DefaultSchemaName and retried against ModelMaster. A multi-part token falls
                // through with whatever list the first lookup left.
                ArrayList names = IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.ParseUserIdentifiers(token, m_ff);
                if (names != null && names.Count == 1)
                {
                    token = utilities.Utilities.CombineTheNames(this.DefaultSchemaName, token, null);
                    if (!this.ModelMaster.getBracketMatchList(token, this.ConnectionName, rTypes, out myMatches))
                    {
                        return null;
                    }
                }
            }
            ArrayList returnValues = new ArrayList();
            // Reached with null when the first lookup failed and the token had more than one part,
            // or when a lookup produced no list.
            if (myMatches == null)
            {
                return null;
            }
            foreach (DbObject obj in myMatches)
            {
                // The XML element name picks the wrapper: a "UDF" node becomes a UDFObject and
                // every other node becomes a StoredProcObject.
                if (obj.Node.Name.Equals("UDF"))
                {
                    UDFObject objCell = new UDFObject(obj.Node, this.ModelConnObject, m_ff);
                    returnValues.Add(objCell);
                }
                else
                {
                    StoredProcObject objCell = new StoredProcObject(obj.Node, this.ModelConnObject, m_ff);
                    returnValues.Add(objCell);
                }
            }
            return returnValues;
        }

        /// <summary>
        /// Must be implemented from the base class LandaNexQLAnalyzer to provide SQL keyword search capability
        /// for the IBM visual SQL editor
        /// </summary>
        /// <param name="token">The string token to performe search</param>
        /// <returns>Found objects are stored in an ArrayList, when nothing is found, this method should return an
        /// empty ArrayList</returns>
        public override ArrayList ObjectFinder(string token)
        {
            if (token == null || token.Trim().Length == 0)
            {
                return null;
            }
            ArrayList myMatches = null;
            // tableschema
            // catTabId -> to get all columns
            DbObjectType[] dbObjTypes = new DbObjectType[] { DbObjectType.TABLE, DbObjectType.VIEW };
            // Records whether the designer-hosted path ran. When it did not, a VS connection is
            // built below from ConnectionName instead.
            bool isVSConnection = false;
            if (this.Parent != null)
            {
                IBMVSDesignerView vdView = this.Parent as IBMVSDesignerView;
                if (vdView != null)
                {
                    BravoZa.DataConn conn = vdView.ParentDesigner.InputObject.Parent as BravoZa.DataConn;
                    if (conn != null && conn.VsConnInst != null)
                    {
                        isVSConnection = true;
                        IBM.Data.Tools.Utilities.Common.FormatFlags ff = conn.VsConnInst.GetFormatFlags();
                        VSCache.Model m = VSCache.Model.createMaster();
                        // Designer path: a VS cache dot match against the designer's own
                        // connection instance, falling back to ModelMaster for a single-part name
                        // prefixed with the default schema.
                        if (!m.GetVSDotMatchList(token, conn.VsConnInst, dbObjTypes, out myMatches))
                        {
                            ArrayList names = IBM.Data.Tools.Utilities.Common.SQLIdentifierFormatter.ParseUserIdentifiers(token, ff);
                            if (names != null && names.Count == 1)
                            {
                                token = utilities.Utilities.CombineTheNames(this.DefaultSchemaName, token, null);
                                if (!this.ModelMaster.getDotMatchList(token, this.ConnectionName, dbObjTypes, out myMatches))
                                {
                                    return null;
                                }
                            }
                        }
                    }
                }
            }
            // Legacy path: the VS connection string is looked up by connection name and opened
            // through the DB2 provider factory before the same two-stage match is tried.
            if (!isVSConnection)
            {
                // If the formatFlags are NONE in the VSConnection object, we know it's the legacy connection
                // so we can take the information from the Model Master object
                try
                {
                    VSProviderFactory ivsFactory = new VSProviderFactory();
                    VSCache.Model vsCache = VSCache.Model.createMaster();
                    string vsConnStr = vsCache.GetVSConnStrFromConnName(this.ConnectionName);
                    VSConnection vsConn = ivsFactory.CreateConnection(vsConnStr, "IBM.Data.DB2");
                    if (!vsCache.GetVSDotMatchList(token, vsConn, dbObjTypes, out myMatches))
                    {
                        // This path parses with utilities.Utilities.ParseUserIdentifiers, which
                        // takes no format flags, unlike the designer path.
                        ArrayList names = utilities.Utilities.ParseUserIdentifiers(token);
                        if (names != null && names.Count == 1)
                        {
                            token = utilities.Utilities.CombineTheNames(this.DefaultSchemaName, token, null);
                            if (!this.ModelMaster.getDotMatchList(token, this.ConnectionName, dbObjTypes, out myMatches))
                            {
                                return null;
                            }
                        }
                    }
                }
                catch { return myMatches; }
            }
            return myMatches;
        }

        public string ConnXML
        {
            get
            {
                return m_connXML;
            }
            // ModelConnObject is replaced on every assignment. When parsing yields null, the
            // connection name and default schema are cleared too, so later lookups run without a
            // connection name.
            set
            {
                m_connXML = value;
                ModelConn mc = IBM.Data.Tools.db2vcxml.XmlObjectUtil.setModelConnFromNode(m_connXML);
                this.ModelConnObject = mc;
                if (mc != null)
                {
                    this.m_connectionName = mc.ConnName;
                    this.DefaultSchemaName = mc.DefaultOwner;
                }
                else
                {
                    this.m_connectionName = null;
                    this.DefaultSchemaName = null;
                }
            }
        }
        /// <summary>
        /// Recreates ModelMaster and all four caches, so objects cached for an earlier connection
        /// are dropped. ConnXML is assigned only for non-blank input, so a blank argument keeps the
        /// previous description.
        /// </summary>
        private void internalInitialization(string connXML)
        {
            this.ModelMaster = Model.createMaster(null);
            this.SQLStmntType = SqlType.UNKNOWN;
            ListOfSchemas = new SortedList();
            ListOfModelTablesSortedList = new SortedList();
            ListOfModelViewsSortedList = new SortedList();
            ListOfModelFunctionsSortedList = new SortedList();
            if (connXML != null && connXML.Trim().Length != 0)
            {
                ConnXML = connXML;
            }
        }

        /// <summary>
        /// Builds the reverse of the ConnXML parse. It starts a DATACONNECTION root, lets
        /// setNodeFromModelConn fill it, then serializes the whole document. It returns null for a
        /// null ModelConn or when the node comes back null.
        /// </summary>
        public static string GetConnXMLFromModelConn(ModelConn mc)
        {
            if (mc == null)
            {
                return null;
            }
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml("<DATACONNECTION></DATACONNECTION>");
            XmlNode node = xdoc.SelectSingleNode("/DATACONNECTION");
            IBM.Data.Tools.db2vcxml.XmlObjectUtil.setNodeFromModelConn(xdoc, mc, ref node);
            if (node == null)
            {
                return null;
            }

            StringBuilder builder = new StringBuilder();
            StringWriter sw = new StringWriter(builder);
            XmlTextWriter writer = new XmlTextWriter(sw);
            xdoc.WriteTo(writer);
            string ret = builder.ToString();
            writer.Close();
            return ret;
        }

        /// <summary>
        /// To get the table mapping information from a SQL statement. This will return an ArrayList of 
        /// each table's mapping information. Most important information are StartColumn, EndColumn, and
        /// CatTabId. 
        /// </summary>
        /// <param name="sql">The SQL statement to be checked</param>
        /// <param name="connXML">The source's connection XML</param>
        /// <returns>Return ArrayList array contains information explained above</returns>
        public ArrayList GetTheTableMappingSortedList(string sql, string connXML)
        {
            ArrayList returnList = new ArrayList();
            int tblIndex = 0;
            // With no description passed and none held, there is no connection to ask, so an empty
            // list is returned.
            if (connXML == null && this.ConnXML == null)
            {
                return returnList;
            }
            // Re-initializes only for a new, differing description. A null connXML keeps the
            // current connection and its caches.
            if ((connXML != null && this.ConnXML != null && !connXML.Equals(ConnXML))
                || (connXML != null && this.ConnXML == null))
            {
                internalInitialization(connXML);
            }

            // false keeps GetTheSelectResultSetColumns from showing message boxes; its errors
            // leave only LastError set.
            ArrayList columns = GetTheSelectResultSetColumns(sql, false);

            // Checking for dulplicated tables
            SortedList sortedTables = new SortedList();

            foreach (DB2SQLParserItemObject current in columns)
            {
                if (current.Type.Equals(DB2SQLParserItemObject.ItemType.COLUMN))
                {
                    DB2SQLParserColumnObjectClass colObject = (DB2SQLParserColumnObjectClass)current;
                    // Columns that carry an error, or have no parent table, add no table.
                    if (colObject.Error == null && colObject.ParentTable != null)
                    {
                        // The parent table's FullName is the duplicate key, so a table is emitted
                        // once however many of its columns appear in the result set.
                        if (!sortedTables.Contains(colObject.ParentTable.FullName))
                        {
                            DataMapTableObject dataTblObj = new DataMapTableObject(
                                null, colObject.ParentTable.Name);
                            dataTblObj.SchemaName = colObject.ParentTable.SchemaName;
                            // Every mapped table gets the same SourceTableName, "Table".
                            dataTblObj.SourceTableName = "Table";
                            ArrayList columnTreeChildren = new ArrayList();
                            // The mapping takes every column the parent table holds, not only
                            // those selected.
                            for (int j = 0; j < colObject.ParentTable.Columns.Count; j++)
                            {
                                DB2SQLParserColumnObjectClass obj = (DB2SQLParserColumnObjectClass)colObject.ParentTable.Columns[j];
                                // fName is the parsed form of the column name and is used for both
                                // the first and third name arguments; the raw name is passed in
                                // between.
                                string fName = utilities.Utilities.ParseUserIdentifier(obj.Name);    
                                DataMapColumnObject newColumn = new DataMapColumnObject(
                                  null, fName, obj.Name, fName, dataTblObj, obj.DB2DataType);
                                newColumn.Nullable = obj.Nullable;
                                newColumn.IsReadOnly = obj.IsReadOnly;
                                newColumn.IsAutoIncrement = obj.IsAutoIncrement;
                                newColumn.IsPrimaryKey = obj.IsPrimaryKey;
                                newColumn.IsUniqueKey = obj.IsUniqueKey;
                                newColumn.MaxLength = obj.MaxLength;
                                newColumn.AutoIncrementSeed = obj.AutoIncrementSeed;
                                newColumn.AutoIncrementStep = obj.AutoIncrementStep;
                                columnTreeChildren.Insert(j, newColumn);
                            }
                            // The table is recorded even when it yields no columns, so it is not
                            // rebuilt for its next column.
                            sortedTables.Add(colObject.ParentTable.FullName, colObject);
                            dataTblObj.ListOfColumns = columnTreeChildren;

                            if (columnTreeChildren.Count > 0)
                            {
                                // tblIndex always equals returnList.Count, so tables are appended
                                // in the order their first column appeared.
                                returnList.Insert(tblIndex++, dataTblObj);
                            }
                        }
                    }
                }
            }
            return returnList;
        }
        
        private void handleSQLError()
        {
        }

        /// <summary>
        /// The setter changes only the name. A later ConnXML assignment overwrites it.
        /// </summary>
        public string ConnectionName
        {
            get
            {
                return m_connectionName;
            }
            set
            {
                m_connectionName = value;
            }
        }

        /// <summary>
        /// Returns true when matches are found and leaves them in rsArray. A VS connection is
        /// rebuilt from connName on every call.
        /// </summary>
        public static bool LoadTheSchemaTableViewObjects(string schemaName, string tblName, string connName, DbObjectType type,
            Model model, out ArrayList rsArray)
        {
            // Ensure there is a epxression loaded in the match parameter
            rsArray = null;
            bool retVal = false;
            DbObjectType[] dbObjTypes = new DbObjectType[] { type };

            VSCache.Model m = VSCache.Model.createMaster();
            // This piece of code only applied to the connection[XML] knowledge
            // When there are only two connections pass in (i.e. schemaName is null or empty), we try
            // to exertain the match with the dot match method
            VSProviderFactory ivsFactory = new VSProviderFactory();
            string vsConnStr = m.GetVSConnStrFromConnName(connName);
            VSConnection vsConn = ivsFactory.CreateConnection(vsConnStr, "IBM.Data.DB2");
            // The VS cache dot match is tried first, with the combined schema and table name as the
            // context string. The
            // Model lookups run only when that fails, using a three-part match when both names are
            // given and a dot match otherwise.
            if (m.GetVSDotMatchList(utilities.Utilities.CombineTheNames(schemaName, tblName, null), vsConn, dbObjTypes, out rsArray))
            {
                retVal = true;
            }
            else
            {
                // In the dot-match branch only schemaName is passed, so tblName plays no part
                // there.
                if (tblName != null && tblName.Trim().Length != 0 && schemaName != null
                    && schemaName.Trim().Length != 0)
                {
                    retVal = model.getMatchList(schemaName, tblName, connName, dbObjTypes, out rsArray);
                }
                else
                {
                    retVal = model.getDotMatchList(schemaName, connName, dbObjTypes, out rsArray);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Makes the same two-name or one-name choice as LoadTheSchemaTableViewObjects, but runs
        /// both searches against the VS cache with the caller's connection.
        /// </summary>
        public static bool VSLoadTheSchemaTableViewObjects(
            string schemaName, string tblName, VSConnection vsConn, DbObjectType type,
            Model model, out ArrayList rsArray)
        {
            // Ensure there is a epxression loaded in the match parameter
            rsArray = null;
            bool retVal = false;
            DbObjectType[] dbObjTypes = new DbObjectType[] { type };

            VSCache.Model m = VSCache.Model.createMaster();
            // This piece of code only applied to the connection[XML] knowledge
            // When there are only two connections pass in (i.e. schemaName is null or empty), we try
            // to exertain the match with the dot match method
            string connStr = utilities.Utilities.CombineTheNames(schemaName, tblName, null);
            if (tblName != null && tblName.Trim().Length != 0 && schemaName != null
                && schemaName.Trim().Length != 0)
            {
                retVal = m.GetVSMatchList(schemaName, tblName, vsConn, dbObjTypes, out rsArray);
            }
            else
            {
                retVal = m.GetVSDotMatchList(connStr, vsConn, dbObjTypes, out rsArray);
            }
            return retVal;
        }
        
        /// <summary>
        /// (used only within the IBM .NET data package
        /// This method will return a list of tables and view that matches the string passed in,
        /// if the selectedDbEntity has entries in it (the user has selected the connection at 
        /// least once in the .NET Data Source Configuration dataset builder dialog), the match
        /// will be pre-focused by the connection user picks.  The ArrayList parameter
        /// tblVwList returns the TABLE or VIEW object depends on the passed in parameter "tp"
        /// This method will always first look in the local model cache, to see if it has already cached the schema.table[alias]
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="tblName"></param>
        /// <param name="tp"></param>
        /// <returns></returns> 
        public ArrayList LookUpTheModelForTableOrView(string schemaName, string tblName, out DbObjectType tp)
        {
            // If the schema name passed in is null or empty, we assume we are doing 2-name match
            if (schemaName == null || schemaName.Trim().Length == 0)
            {
                // DefaultSchemaName may itself be null or blank, in which case the lookup runs
                // with no schema.
                schemaName = DefaultSchemaName;
            }

            ArrayList myTblMatches = null;
            tp = default(DbObjectType);  // Initialized to 0
            bool retVal = LoadTheSchemaTableViewObjects(schemaName, tblName, this.ConnectionName, DbObjectType.TABLE, 
                this.ModelMaster, out myTblMatches);
            if (!retVal)
            {
                retVal = LoadTheSchemaTableViewObjects(schemaName, tblName, this.ConnectionName, DbObjectType.VIEW, 
                    this.ModelMaster, out myTblMatches);
                if (!retVal)
                {
                    return null;
                }
                tp = DbObjectType.VIEW;
            }
            else
            {
                tp = DbObjectType.TABLE;
            }
            if (myTblMatches.Count != 0)
            {
                // The first pass only does "LIKE" matchings, as a result it does return all the columns
                // it knows, if it's more than one match, we don't need it; otherwise we need to do some
                // more housekeeping;
                DbObject bObj = (DbObject)myTblMatches[0];
                // A "COLUMN" first match is lifted to its grandparent element, the owning table or
                // view. The list is then cut to that single repointed entry, whose Name becomes
                // the element name.
                if (bObj.Node.Name.Equals("COLUMN"))
                {
                    XmlNode node = bObj.Node.ParentNode.ParentNode;
                    myTblMatches.RemoveRange(0, myTblMatches.Count);
                    bObj.Node = node;
                    bObj.Name = node.Name;
                    myTblMatches.Add(bObj);
                }
            }
            return myTblMatches;
        }

        /// <summary>
        /// Searches only the cached tables and then the cached views, by alias; it never reads the
        /// model. Both names are normalized through the same parse-and-format chain used when
        /// loading schemas.
        /// </summary>
        private DB2SQLParserTableObjectClass aliasLookUp(string schemaName, string tblName)
        {
            // If the schema name passed in is null or empty, we assume we are doing 2-name match
            if (schemaName == null || schemaName.Trim().Length == 0)
            {
                schemaName = DefaultSchemaName;
            }
            string tempSchemaName = utilities.Utilities.FormatUserIdentifier(
                utilities.Utilities.FormatModelIdentifier(
                    utilities.Utilities.ParseUserIdentifier(schemaName)));
            string tempTblName = utilities.Utilities.FormatUserIdentifier(
                utilities.Utilities.FormatModelIdentifier(
                    utilities.Utilities.ParseUserIdentifier(tblName)));
            DB2SQLParserTableObjectClass tbl = null;
            tbl = _aliasLookUp(ListOfModelTablesSortedList, tempSchemaName, tempTblName);
            if (tbl == null)
            {
                tbl = _aliasLookUp(ListOfModelViewsSortedList, tempSchemaName, tempTblName);
            }

            return tbl;
        }

        /// <summary>
        /// Linear scan in key order, where the first match wins. A blank schema matches entries of
        /// any schema.
        /// </summary>
        private DB2SQLParserTableObjectClass _aliasLookUp(SortedList sList, string schema, string name)
        {
            for (int i = 0; i < sList.Count; i++)
            {
                DB2SQLParserTableObjectClass tbl = (DB2SQLParserTableObjectClass)sList.GetByIndex(i);
                if (schema == null || schema.Trim().Length == 0 || tbl.SchemaName.Equals(schema))
                {
                    if (tbl.AliasName.Equals(name))
                    {
                        return tbl;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns null for a blank schema. Otherwise the list holds the schema's tables, then its
        /// views, then its UDFs and stored procedures, and each object is also added to its cache.
        /// </summary>
        public ArrayList LoadUpTheSchema(string schemaName)
        {
            if (schemaName == null || schemaName.Trim().Length == 0)
            {
                return null;
            }
            schemaName = utilities.Utilities.FormatUserIdentifier(
                utilities.Utilities.FormatModelIdentifier(
                    utilities.Utilities.ParseUserIdentifier(schemaName)));
            if (ListOfSchemas.Contains(schemaName))
            {
                return (ArrayList)ListOfSchemas[schemaName];
            }
            else
            {
                ArrayList modelNodes;
                ArrayList returnList = new ArrayList();
                // Load the tables, the views and the functions of the schema
                if (LoadTheSchemaObject(schemaName, DbObjectType.TABLE, out modelNodes))
                {
                    loadUpTheTables(modelNodes, returnList);
                }
                // modelNodes is reused as the output of each lookup, so each loader only sees the
                // result of its own lookup.
                if (LoadTheSchemaObject(schemaName, DbObjectType.VIEW, out modelNodes))
                {
                    loadUpTheViews(modelNodes, returnList);
                }
                DbObjectType[] types = new DbObjectType[] { DbObjectType.UDF, DbObjectType.SP };
                if (LoadTheSchemaFuncObject(schemaName, types, out modelNodes, ModelMaster, ConnectionName))
                {
                    loadUpTheFuncs(modelNodes, returnList);
                }
                return returnList;
            }
        }
        /// <summary>
        /// Every node is returned in targetList. The cache keeps only the first table stored under
        /// a FullName, so a later duplicate does not replace it.
        /// </summary>
        private void loadUpTheTables(ArrayList modelNodes, ArrayList targetList)
        {
            foreach (DbObject myNObj in modelNodes)
            {
                XmlNode myNode = myNObj.Node;
                DB2SQLParserTableObjectClass tbl = (DB2SQLParserTableObjectClass)DB2SQLParserTableObjectClass.ClassFactory(
                    DB2SQLParserItemObject.ItemType.TABLE, myNode, null);
                targetList.Add(tbl);
                if (!ListOfModelTablesSortedList.Contains(tbl.FullName))
                {
                    ListOfModelTablesSortedList.Add(tbl.FullName, tbl);
                }
                
            }
        }

        /// <summary>
        /// Same as loadUpTheTables, but builds view objects through the view class factory.
        /// </summary>
        private void loadUpTheViews(ArrayList modelNodes, ArrayList targetList)
        {
            foreach (DbObject myNObj in modelNodes)
            {
                XmlNode myNode = myNObj.Node;
                DB2SQLParserViewObjectClass tbl = (DB2SQLParserViewObjectClass)DB2SQLParserViewObjectClass.ClassFactory(
                    DB2SQLParserItemObject.ItemType.VIEW, myNode, null);
                targetList.Add(tbl);
                if (!ListOfModelViewsSortedList.Contains(tbl.FullName))
                {
                    ListOfModelViewsSortedList.Add(tbl.FullName, tbl);
                }
                
            }
        }

        /// <summary>
        /// Returns false when either name is blank; otherwise the names are compared exactly and
        /// case-sensitively.
        /// </summary>
        private bool isSchemaDefault(string schemaName)
        {
            if (schemaName == null || schemaName.Trim().Length == 0 ||
                DefaultSchemaName == null || DefaultSchemaName.Trim().Length == 0)
            {
                return false;
            }
            return schemaName.Equals(DefaultSchemaName);
        }
        /// <summary>
        /// Returns the overloads of a routine. A blank schema falls back to the normalized default
        /// schema, and the combined schema and routine name serves as both the cache key and the
        /// model search string.
        /// </summary>
        private ArrayList functionLookUp(string schemaName, string specificName, string fName)
        {
            if (schemaName == null || schemaName.Trim().Length == 0)
            {
                schemaName = utilities.Utilities.FormatUserIdentifier(
                    utilities.Utilities.FormatModelIdentifier(
                        utilities.Utilities.ParseUserIdentifier(DefaultSchemaName)));
            }
            else
            {
                schemaName = utilities.Utilities.FormatUserIdentifier(
                    utilities.Utilities.FormatModelIdentifier(
                        utilities.Utilities.ParseUserIdentifier(schemaName)));
            }
            string myCompareStr = utilities.Utilities.CombineTheNames(schemaName, fName, null);

            // Function does not cache the spcific name version
            if (ListOfModelFunctionsSortedList.Contains(myCompareStr))
            {
                return (ArrayList)ListOfModelFunctionsSortedList[myCompareStr];
            }
            else
            {
                ArrayList returnList = new ArrayList();
                ArrayList modelNodes = null;

                if (!LoadTheSchemaFuncObject2(myCompareStr, out modelNodes, ModelMaster, ConnectionName))
                {
                    // On a miss nothing is cached, so the next call asks the model again.
                    return null;
                }
                loadUpTheFuncs(modelNodes, returnList);
                // loadUpTheFuncs may already have stored this key under the routine's FullName.
                // The check avoids SortedList.Add throwing on a duplicate key, and in that case
                // the list built there is kept.
                if (!ListOfModelFunctionsSortedList.Contains(myCompareStr))
                {
                    ListOfModelFunctionsSortedList.Add(myCompareStr, returnList);
                }
                return returnList;
            }
        }
        /// <summary>
        /// Groups routines by FullName so overloads share one cached list. A node not named "UDF"
        /// is treated as a stored procedure, and AreTheFuncsTheSame decides whether an incoming
        /// routine is already in the list.
        /// </summary>
        private void loadUpTheFuncs(ArrayList modelNodes, ArrayList targetList)
        {
            ArrayList cachedFuncs;
            foreach (DbObject myNObj in modelNodes)
            {
                XmlNode myNode = myNObj.Node;
                DB2SQLParserItemObject.ItemType type = DB2SQLParserItemObject.ItemType.SP;
                if (myNode.Name.Equals("UDF"))
                {
                    type = DB2SQLParserItemObject.ItemType.UDF;
                }
                DB2SQLParserFunctionObjectClass func = (DB2SQLParserFunctionObjectClass)
                    DB2SQLParserItemObject.ClassFactory(type, myNode, null);
                targetList.Add(func);
                string myFinalKey = func.FullName;
                if (!ListOfModelFunctionsSortedList.Contains(myFinalKey))
                {
                    cachedFuncs = new ArrayList();
                    cachedFuncs.Add(func);
                    ListOfModelFunctionsSortedList.Add(myFinalKey, cachedFuncs);
                }
                else
                {
                    cachedFuncs = (ArrayList)ListOfModelFunctionsSortedList[myFinalKey];
                    bool found = false;
                    foreach (DB2SQLParserFunctionObjectClass myCachedFunc in cachedFuncs)
                    {
                        if (DB2SQLParserFunctionObjectClass.AreTheFuncsTheSame(myCachedFunc, func))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        cachedFuncs.Add(func);
                    }
                }
                
            }
        }
        /// <summary>
        /// A dot match on ModelMaster for one object type within a schema, scoped to
        /// ConnectionName.
        /// </summary>
        public bool LoadTheSchemaObject(string schemaName, DbObjectType type, out ArrayList rsArray)
        {
            DbObjectType[] de = new DbObjectType[] { type };
            return this.ModelMaster.getDotMatchList(schemaName, this.ConnectionName, de, out rsArray);
        }
        
        /// <summary>
        /// A bracket match for UDFs and stored procedures on the given model, keyed by a combined
        /// schema and routine string.
        /// </summary>
        public static bool LoadTheSchemaFuncObject2(string contextString, out ArrayList rsArray, Model model, string connName)
        {
            rsArray = null;
            RoutineType[] types = new RoutineType[] { RoutineType.UDF, RoutineType.SP };
            if (!model.getBracketMatchList(contextString, connName, types, out rsArray))
                return false;
            return true;
        }

        /// <summary>
        /// A dot match for the given routine types within a schema, on the model and connection
        /// name supplied.
        /// </summary>
        public static bool LoadTheSchemaFuncObject(string schemaName, DbObjectType[] types, out ArrayList rsArray, Model model, string connName)
        {
            return model.getDotMatchList(schemaName, connName, types, out rsArray);
        }


        public void GetSelectResultSetXML(XmlTextWriter writer, string sql)
        {
        }

        /// <summary>
        /// The connection string of the Server Explorer connection of that name; when Server
        /// Explorer has none (or can't be asked), the one the connection description holds.
        /// </summary>
        public string ComposeTheConnectionString()
        {
            string connStr = null;
            // Exceptions from the Server Explorer lookup are swallowed, so the connection
            // description is still tried.
            try
            {
                if (!ConnectionStringFromConnectionName(this.ConnectionName, out connStr))
                {
                    connStr = null;
                }
            }
            catch (Exception)
            {
                connStr = null;
            }
            if (connStr == null || connStr.Trim().Length == 0)
            {
                // ConnectionStringOfConnXML returns an empty string rather than null, so Trim is
                // called on a value that is never null; blank is then turned into null.
                connStr = ConnectionStringOfConnXML(this.ConnXML);
                if (connStr.Trim().Length == 0)
                    connStr = null;
            }
            return connStr;
        }

        /// <summary>
        /// The connection string a connection description (or a document holding one) gives: the
        /// first DBCONNSTRING attribute of a DATACONNECTION, else the first CONNSTRING attribute
        /// of the connection element the connection page keeps; empty when there is neither.
        /// </summary>
        public static string ConnectionStringOfConnXML(string connXML)
        {
            if (connXML == null || connXML.Trim().Length == 0)
                return "";
            // The "//@" paths match the named attribute anywhere in the document. Malformed XML
            // gives "", but only XmlException is caught here.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(connXML);
                XmlNode attr = doc.SelectSingleNode("//@" + CacheElem.DBCONNSTRING.ToString());
                if (attr == null)
                    attr = doc.SelectSingleNode("//@" + CacheElem.CONNSTRING.ToString());
                return attr == null ? "" : attr.Value;
            }
            catch (XmlException)
            {
                return "";
            }
        }

        /// <summary>
        /// Close errors are ignored. The field is cleared either way, so the next OpenTheConnection
        /// builds a new connection.
        /// </summary>
        public void CloseTheConnection()
        {
            if (m_currentConn != null)
            {
                try
                {
                    this.m_currentConn.Close();
                    this.m_currentConn = null;
                }
                catch (Exception)
                {
                    // Avoid user handling this problem, ignore
                    this.m_currentConn = null;
                }
            }
        }

        /// <summary>
        /// Shows any error in a message box and discards the error text.
        /// </summary>
        public DB2Connection OpenTheConnection()
        {
            string error;
            return OpenTheConnection(true, out error);
        }

        /// <summary>
        /// A held connection is returned without checking its state. A new one is built only when
        /// none is held, and null is returned on failure.
        /// </summary>
        public DB2Connection OpenTheConnection(bool displayTheError, out string error)
        {
            error = null;
            try
            {
                if (this.m_currentConn == null)
                {
                    string connStr = ComposeTheConnectionString();
                    if (connStr != null)
                    {
                        this.m_currentConn = new DB2Connection(connStr);
                        this.m_currentConn.Open();
                    }
                    else
                    {
                        // This message is shown only when displayTheError is true, and error
                        // always carries the message text.
                        error = CNLS.loadString("DB2VCMUI_CONNECTION_NOT_OPEN");
                        if (displayTheError)
                        {
                            MessageBox.Show(error,
                                CNLS.loadString("DB2_GENERAL_ERROR"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // LastError is set only on this exception path, not when no connection string is
                // found.
                LastError = e.Message;
                error = e.Message;
                if (displayTheError)
                {
                    MessageBox.Show(e.Message, CNLS.loadString("DB2_GENERAL_ERROR"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The failed connection is dropped so that the next call tries again from scratch.
                this.m_currentConn = null;
            }

            return this.m_currentConn;
        }

        public override bool ValidateSQL(string sql, bool displayError, System.Windows.Forms.IWin32Window parentUI)
        {
            // The closing choice comes from CloseTheConnectionAfterValidateSQL.
            return ValidateSQL(sql, displayError, parentUI, CloseTheConnectionAfterValidateSQL);
        }
        /// <summary>
        /// Both of the latter two parameters (displayError, parentUI) are used for .NET wrappped design time support
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="displayError"></param>
        /// <param name="parentUI"></param>
        /// <param name="closeConn"></param>
        public bool ValidateSQL(string sql, bool displayError, System.Windows.Forms.IWin32Window parentUI, bool closeConn)
        {
            if (sql == null || sql.Trim().Length == 0)
            {
                return true;
            }
            bool success = true;
            try
            {
                DB2Connection conn = OpenTheConnection();
                if (conn == null)
                {
                    return false;
                }
                SortedList operands = null;
                DB2Command cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                sql = LandaNexQLAnalyzer.NormalizeSQLBforeParamProcessing(sql, out operands);
                cmd.CommandText = sql;
                // Syntax errors and unknown objects surface here as exceptions, which set success
                // to false.
                DB2CommandBuilder.DeriveParameters(cmd);
                
                if (displayError)
                {
                    System.Windows.Forms.MessageBox.Show(parentUI, CNLS.loadString("SQL_VALIDATION_SUCCESS"),
                    CNLS.loadString("SQL_VALIDATION_SUCCESS_TITLE"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception e)
            {
                if (displayError)
                {
                    System.Windows.Forms.MessageBox.Show(parentUI, e.Message,
                    CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                success = false;
            }
			// The shared connection is closed after failures as well as successes when closeConn
			// is true.
			if(closeConn)
				CloseTheConnection();
            return success;
        }

        public ArrayList GetTheSelectResultSetColumns(string sql)
        {
            // Errors are shown in message boxes.
            return GetTheSelectResultSetColumns(sql, true);
        }
        /// <summary>
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="displayError"></param>
        /// <returns></returns>
        public override ArrayList GetTheSelectResultSetColumns(string sql, bool displayError)
        {
            ArrayList returnList = new ArrayList();
            if (sql == null || sql.Trim().Length == 0)
            {
                return returnList;
            }
            string sqlType = LandaNexQLAnalyzer.GetTheTypeOfSQLStatement(sql);
            if (sqlType == null || !sqlType.Equals("SELECT"))
            {
                // The non-SELECT case sets LastError to the localized validation-failed message,
                // whether or not it is displayed.
                LastError = CNLS.loadString("SQL_VAILDATION_FAILED");
                if (displayError)
                {
                    MessageBox.Show(LastError,
                    CNLS.loadString("DB2_GENERAL_ERROR"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return returnList;
            }
            DB2DataReader rs = null;
            try
            {
                string error;
                DB2Connection conn = OpenTheConnection(displayError, out error);
                if (conn == null)
                {
                    return returnList;
                }
                SortedList operands = null;
                sql = LandaNexQLAnalyzer.NormalizeSQLBforeParamProcessing(sql, out operands);
                DB2Command cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                DB2CommandBuilder.DeriveParameters(cmd);
                // SchemaOnly reads column metadata without fetching rows, and KeyInfo asks for key
                // column information as well.
                rs = cmd.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo);
                System.Data.DataTable schemaTable = rs.GetSchemaTable();
                DB2SQLParserTableObjectClass obj = null;
                DB2SQLParserColumnObjectClass col = null;
                SortedList objList = new SortedList();
                int baseTableCounter = 0;
                string bTblName = null;
                for (int i = 0; i < schemaTable.Rows.Count; i++)
                {
                    bTblName = utilities.Utilities.CombineTheNames(
                        schemaTable.Rows[i]["BaseSchemaName"].ToString(), schemaTable.Rows[i]["BaseTableName"].ToString(), null);
                    // A column with no base table, such as a literal, gets a name from its
                    // position: a literal in the third column gets "Table_3".
                    if (bTblName == null || bTblName.Trim().Length == 0)
                    {
                        // take care of the statement select literal
                        bTblName = "Table_" + (i + 1);
                    }
                    bTblName = bTblName.Trim();
                    if (objList.Contains(bTblName))
                    {
                        obj = objList[bTblName] as DB2SQLParserTableObjectClass;
                    }
                    else
                    {
                        // Only the first distinct base table gets its own object. Columns from any
                        // later table are attached to that first object, so in a join every column
                        // ends up under one table.
                        baseTableCounter++;
                        if (baseTableCounter > 1)
                        {
                            obj = objList.GetByIndex(0) as DB2SQLParserTableObjectClass;
                        }
                        else
                        {
                            obj = new DB2SQLParserTableObjectClass(schemaTable.Rows[i]);
                            // The connection string of the connection the statement runs on.
                            string dataset = ConnectionStringOfConnXML(ConnXML);
                            // The table is renamed to m_datatsetTblName only when it has a name,
                            // the connection matches m_connStr, m_daSelectStmt is "Text" and a
                            // dataset table name is set. Otherwise it takes the base name.
                            if (obj.Name == null || obj.Name.Trim().Length == 0 || !dataset.Equals(m_connStr) || !m_daSelectStmt.Equals("Text") || m_datatsetTblName == null)
                            {
                                obj.Name = bTblName;
                            }
                            else
                            {
                                obj.Name = m_datatsetTblName;
                            }
                            objList.Add(obj.FullName, obj);
                        }
                    }
                    col = obj.ColumnCreator(schemaTable.Rows[i]);
                    returnList.Add(col);
                }
                // The reader is closed on both paths, but the shared connection stays open for
                // later calls.
                rs.Close();
            }
            catch (Exception e)
            {
                LastError = e.Message;
                if (displayError)
                {
                    MessageBox.Show(e.Message,CNLS.loadString("DB2_GENERAL_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                if (rs != null)
                {
                    rs.Close();
                }
            }
            return returnList;
        }
      
        /// <summary>
        /// Only the command's text is used; its other settings play no part.
        /// </summary>
        public ArrayList GetTheParametersInTheSQLStmnt(DB2Command command)
        {
            string sql = command.CommandText;
            return GetTheParametersInTheSQLStmnt(sql);
        }

        public ArrayList GetTheParametersInTheSQLStmnt(string sql)
        {
            string error = null;
            return GetTheParametersInTheSQLStmnt(sql, out error);
        }
        /// <summary>
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public override ArrayList GetTheParametersInTheSQLStmnt(string sql, out string error)
        {
            return GetTheParametersInTheSQLStmnt(sql, out error, true);
        }

        public override ArrayList GetTheParametersInTheSQLStmnt(string sql, out string error, bool displayError)
        {
            return GetTheParametersInTheSQLStmnt(sql, out error, displayError, null);
        }
        
        /// <summary>
        /// The error text is discarded and message boxes are shown.
        /// </summary>
        public ArrayList GetTheParametersInTheSQLStmnt(DB2Command command, DB2Command selCmd)
        {
            string sql = command.CommandText;
            string unused;
            return GetTheParametersInTheSQLStmnt(sql, out unused, true, selCmd);
        }

        /// <summary>
        /// Copies the select command's text onto a new command on conn, derives its parameters, and
        /// wraps an adapter holding it in a DB2CommandBuilder. It returns null for a missing
        /// connection or connection string. On an exception it shows the message and returns null.
        /// </summary>
        public static DB2CommandBuilder CommandBuilderInstantiator(DB2Command selCommand, DB2Connection conn)
        {
            try
            {
                DB2CommandBuilder cmdBuilder = null;
                if (conn == null || conn.ConnectionString == null)
                {
                    return null;
                }
				DB2DataAdapter da = new DB2DataAdapter();
                da.SelectCommand = new DB2Command(selCommand.CommandText, conn);
                DB2CommandBuilder.DeriveParameters(da.SelectCommand);
				cmdBuilder = new DB2CommandBuilder(da);

                return cmdBuilder;
            }
            catch (Exception exc)
            {
                // No connection and such is open
                MessageBox.Show(exc.Message, CNLS.loadString("DB2_GENERAL_ERROR"));
                return null;
            }
        }

        /// <summary>
        /// Appends one converted parameter per command parameter, in command order, with a
        /// zero-based paramOrderPosition. A null list or command does nothing.
        /// </summary>
        public static void ParamConvertor(ArrayList pList, DB2Command cmd)
        {
            if (pList == null || cmd == null)
            {
                return;
            }
            for (int i = 0; i < cmd.Parameters.Count; i++)
            {
                DB2Parameter param = cmd.Parameters[i] as DB2Parameter;
                DB2Param vsParam = DB2SchemaConnComboBox.ConvertDB2ParameterToVSDB2Param(param);
                vsParam.paramOrderPosition = i;
                pList.Add(vsParam);
            }
        }


        /// <summary>
        /// What we also need to take care of is when the parameter is repeated, we need to map it to the appropriate things
        /// </summary>
        /// <returns></returns>
        public ArrayList GetTheParametersInTheSQLStmnt(string sql, out string error, 
            bool displayError, DB2Command selCommand)
        {
            error = null;
            ArrayList list = new ArrayList();
            if (sql == null || sql.Trim().Length == 0)
            {
                return list;
            }
            // The statement type is read from the SQL as passed in, before normalization rewrites
            // it.
            string sqlType = LandaNexQLAnalyzer.GetTheTypeOfSQLStatement(sql);
            DB2Connection conn = OpenTheConnection(displayError, out error);
            if (conn == null)
            {
                return list;
            }

            SortedList ops;
            try
            {
                ops = null;
                sql = LandaNexQLAnalyzer.NormalizeSQLBforeParamProcessing(sql, out ops);
                DB2Command cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                DB2CommandBuilder.DeriveParameters(cmd);
                ParamConvertor(list, cmd);
                // The operands gathered before processing must be fed back here so that the
                // derived parameters match the placeholders of the original text.
                LandaNexQLAnalyzer.NormalizeSQLAfterParamProcessing(ops, list);
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                error = ex.Message;
                if (displayError)
                {
                    MessageBox.Show(error,
                    CNLS.loadString("DB2_GENERAL_ERROR"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // After an exception the list may already hold the parameters converted before the
                // failure.
                return list;
            }
            // We should only treat the following cases as special

            if (sqlType != null && (sqlType.Equals("UPDATE")
                || sqlType.Equals("DELETE") || sqlType.Equals("SELECT")
                || sqlType.Equals("INSERT")))
            {
                // Keyed by parameter name plus source version, so a repeated name is detected only
                // within the same row version.
                SortedList fakeList = new SortedList();
                // This will trigger a damn error because the same parameter gets passed twice
                // we need to force the sourcecolumn name for that
                for (int i = 0; i < list.Count; i++)
                {
                    DB2Param param = (DB2Param)list[i];
                    // Every DELETE parameter binds to the original row values, including those
                    // without a source column.
                    if (sqlType.Equals("DELETE"))
                    {
                        param.SourceDataRowVersion = DataRowVersion.Original;
                        param.SourceVersion = DataRowVersion.Original.ToString();
                    }
                    // Only parameters tied to a source column are renamed and checked for repeats;
                    // the others keep their derived names.
                    if (param.SourceColumn != null && param.SourceColumn.Trim().Length != 0)
                    {
                        if (sqlType.Equals("DELETE"))
                        {
                            param.SourceDataRowVersion = DataRowVersion.Original;
                            param.SourceVersion = DataRowVersion.Original.ToString();
                            // In a DELETE, a column-bound parameter is renamed from "Original_"
                            // plus its parsed column, unless renaming is forbidden and it already
                            // has a name.
                            if (!param.NoNameChangedAllowed || param.paramName == null || 
                                param.paramName.Trim().Length == 0)
                            {
                                param.paramName = utilities.Utilities.FormatModelIdentifier(
                                    "Original_" + utilities.Utilities.ParseUserIdentifier(param.SourceColumn));
                            }
                        }
                        else if (!param.NoNameChangedAllowed)
                        {
                            // In the other statement types, parameters are named after their
                            // source column unless NoNameChangedAllowed is set.
                            param.paramName = param.SourceColumn;
                        }
                        
                        // A repeat such as UPDATE T SET A = ? WHERE A = ? is resolved by moving
                        // the second parameter to the Original version under an "Original_" name.
                        // In a SELECT the repeat stays Current and takes the column name plus
                        // "_1".
                        if (fakeList.Contains(param.paramName + param.SourceVersion))
                        {
                            DB2Param pTmp = (DB2Param)fakeList[param.paramName + param.SourceVersion];
                            // The repeat takes the nullability of the parameter first stored under
                            // that name.
                            param.IsNullable = pTmp.IsNullable;
                            string realParamName;
                            if (!sqlType.Equals("SELECT"))
                            {
                                param.SourceDataRowVersion = DataRowVersion.Original;
                                param.SourceVersion = DataRowVersion.Original.ToString();
                                realParamName = utilities.Utilities.FormatModelIdentifier("Original_" +
                                    utilities.Utilities.ParseUserIdentifier(param.SourceColumn));
                            }
                            else
                            {
                                param.SourceDataRowVersion = DataRowVersion.Current;
                                param.SourceVersion = DataRowVersion.Current.ToString();
                                realParamName = utilities.Utilities.FormatModelIdentifier(
                                    utilities.Utilities.ParseUserIdentifier(param.SourceColumn) + "_1");
                            }
                            string pName = realParamName;
                            int j = 1;
                            // When the chosen name is also taken, 1, 2 and so on are appended to
                            // it until the key is free. A third ID in a SELECT would try "ID_1"
                            // and then "ID_11" before formatting.
                            while (fakeList.Contains(pName + param.SourceVersion))
                            {
                                pName = realParamName + j;
                                j++;
                            }
                            fakeList.Add(pName + param.SourceVersion, param);
                            param.paramName = pName;
                        }
                        else
                        {
                            fakeList.Add(param.paramName + param.SourceVersion, param);
                        }
                    }
                }
            }
            return list;
        }			

        /// <summary>
        /// </summary>
        /// <param name="connectionName"></param>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static bool ConnectionStringFromConnectionName(string connectionName, out string connectionString)
        {
            DataExplorerConnectionManager connectionManager = (DataExplorerConnectionManager)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.GetService(
                typeof(DataExplorerConnectionManager).GUID);
            DataConnectionFactory connectionFactory = (DataConnectionFactory)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.GetService(
                typeof(DataConnectionFactory).GUID);
            DataProviderManager providerManager = (DataProviderManager)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.GetService(
                typeof(DataProviderManager).GUID);

            string invariantName;

            return IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringAndInvariantNameFromConnectionName(
                connectionFactory, connectionManager,
                providerManager, connectionName, out invariantName, out connectionString);
        }		

        /// <summary>
        /// Takes the row's ProviderType value from a result-set schema table, casts it to the
        /// DB2Type enumeration, and returns the member's name.
        /// </summary>
        public string Db2DtypeConvertor(DataRow colRow)
        {
            return ((DB2Type) colRow["ProviderType"]).ToString();
        }

        /// <summary>
        /// UNKNOWN is the starting value of SQLStmntType and is restored by internalInitialization.
        /// </summary>
        public enum SqlType { SELECT = 0, INSERT = 1, DELETE = 2, UPDATE = 3, FUNCTION = 4, UNKNOWN = 5 };

    }


}
