using IBM.Data.Tools.db2vcxml;
using System.Xml;
using IBM.Data.Tools.BravoZa;
using System.Collections;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.Provider.Common;
using System;


namespace IBM.Data.Tools.db2vcmui.gui
{
    //==========================================================
    // Used to load stored procedure objects
    // and functions
    //==========================================================
    public class SchemaObject
    {
	    // We need list of table names, list of stored procedures and functions
	    public SortedList ListOfTables = null;

	    /// <summary>
	    /// Filled only when tables are loaded; holds tables that have at least one key column,
	    /// keyed by name.
	    /// </summary>
	    public SortedList ListOfTablesWithPrimaryKeys = null;

	    public SortedList ListOfViews = null;

	    /// <summary>
	    /// Ordered as returned by the loader, not sorted, and may repeat names.
	    /// </summary>
	    public ArrayList ListOfSpArray = null;

	    // Also hold the name of this schema, whether it is a system schema 
	    // and the conn xml we used produce these values would be useful
	    public bool IsSystemSchema = false;
	    public string ConnXml = null;
	    public string Name = null;
	    public ModelConn ModelConnObject = null;
	    public Model ModelObject = null;

        //==========================================================
        // Static method - Calls LoadTheSchemaFuncObject on the 
        // DB2SQLParserAnalyzer with object type SP.
        // Builds a list of SP objects to return
        //==========================================================
        public static ArrayList GetTheSPObjects(string schema,
		ModelConn mc, Model model)
	    {
			// We will return this stored proc list
			ArrayList spList = new ArrayList();

			ArrayList dbObjectList = null;
			
			// Load schema/ SP object
			DbObjectType[] objTypes = {DbObjectType.SP};
			// The connection name is read before the call, so mc must not be null.
			bool bRes = DB2SQLParserAnalyzer.LoadTheSchemaFuncObject(
				schema,
				objTypes,
				out dbObjectList, 
				model,
				mc.ConnName);

			if(!bRes)
			{
				// On failure an empty list is returned, so callers cannot tell failure from a
				// schema with no procedures.
				return spList;
			}

			foreach(DbObject dbObj in dbObjectList)
			{
				// Entries with blank names are dropped inside AddToTheSpObjectList.
				AddToTheSpObjectList(dbObj.Node, schema, spList, mc);
			} // next dbObject

            return spList;
    	} // End static method GetTheSPObjects

        //==========================================================
        // Static method - Calls LoadTheSchemaFuncObject on the 
        // DB2SQLParserAnalyzer with object type UDF.
        // Builds a list of UDF objects to return
        //==========================================================
        public static ArrayList GetTheUDFObjects(
		string schema,
		ModelConn mc,
		Model model,
		ArrayList udfArrayList)
	    {
			// If there is no array list yet, create it
			if(udfArrayList == null)
			{
				// A caller's list is appended to rather than replaced, so repeated calls grow it.
				udfArrayList = new ArrayList();
			}

			ArrayList dbObjectList = null;
			
			// Load schema/ UDF object
			DbObjectType[] objTypes = {DbObjectType.UDF};
            bool bRes = DB2SQLParserAnalyzer.LoadTheSchemaFuncObject(
				schema,
				objTypes,
				out dbObjectList, 
				model,
				mc.ConnName);

			if(!bRes)
			{
				// On failure the list comes back unchanged, including any earlier entries.
				return udfArrayList;
			}

			foreach(DbObject dbObj in dbObjectList)
			{
                // Create a UDF object and add it to the list
                UDFObject udfObj = new UDFObject(dbObj.Node, mc, FormatFlags.Default);
                // Unlike procedures, UDFs are added without a name check.
                udfArrayList.Add(udfObj);

			} // next dbObject

            return udfArrayList;
	    } // End static method GetTheUDFObjects

        //==========================================================
        // Static method - Calls LoadTheSchemaTableViewObjects
        // with objtype table on the DB2SQLParserAnalyzer.
        // Builds a list of tables
        //==========================================================
        public static SortedList GetTheTableObjects(string schema,
		ModelConn mc, Model model, SortedList pkTables)
	    {
			// We will return this tables list
			SortedList tableList = new SortedList();

			// Filled by the out parameter; only read when the load succeeds.
			ArrayList dbObjectList = null;
			
			// Load schema/ Tables object
			bool bRes = DB2SQLParserAnalyzer.LoadTheSchemaTableViewObjects(
				schema,
				null, 
				mc.ConnName,
				DbObjectType.TABLE,
				model,
                out dbObjectList);

			if(!bRes)
			{
				// A failed load returns an empty list and leaves pkTables untouched.
				return tableList;
			}

			foreach(DbObject dbObj in dbObjectList)
			{
				// The first table with a given name wins; later duplicates are ignored in both
				// lists.
				AddToTheTableObjectList(
					dbObj.Node, schema, pkTables, tableList);
			} // next dbObject

            return tableList;
    	} // End static method GetTheTableObjects

        //==========================================================
        // Static method - Calls VSLoadTheSchemaTableViewObjects
        // with objtype table on the DB2SQLParserAnalyzer.
        // Builds a list of tables
        //==========================================================
        public static SortedList VSGetTheTableObjects(
            VSConnection vsConn,
            string schema,
            ModelConn mc, Model model, SortedList pkTables)
        {
            // We will return this tables list
            SortedList tableList = new SortedList();

            ArrayList dbObjectList = null;

            // Load schema/ Tables object
            bool bRes = DB2SQLParserAnalyzer.VSLoadTheSchemaTableViewObjects(
                schema,
                null, 
                vsConn,
                DbObjectType.TABLE,
                model,
                out dbObjectList);

            if(!bRes)
            {
                // Same failure handling as GetTheTableObjects, but loaded through the VS
                // connection.
                return tableList;
            }

            foreach(DbObject dbObj in dbObjectList)
            {
                AddToTheTableObjectList(
                    dbObj.Node, schema, pkTables, tableList);
            } // next dbObject

            return tableList;
        } // End static method VSGetTheTableObjects

        //==========================================================
        // Static method - Calls LoadTheSchemaTableViewObjects
        // with objtype view on the DB2SQLParserAnalyzer.
        // Builds a list of views
        //==========================================================
        public static SortedList GetTheViewObjects(string schema,
		ModelConn mc, Model model)
	    {
			// We will return this table/ view list
			SortedList viewList = new SortedList();

			ArrayList dbObjectList = null;
			
			// Load schema/ Views object
			bool bRes = DB2SQLParserAnalyzer.LoadTheSchemaTableViewObjects(
				schema,
				null, 
				mc.ConnName,
				DbObjectType.VIEW,
				model,
                out dbObjectList);

			if(!bRes)
			{
				return viewList;
			}

			foreach(DbObject dbObj in dbObjectList)
			{
				AddToTheViewListObjects(dbObj.Node, schema, viewList);
			} // next dbObject

            return viewList;
    	} // End static method GetTheViewObjects

        //==========================================================
        // Static method - Takes a given node and creates a table
        // object and adds it to the view list
        //==========================================================
        public static void AddToTheViewListObjects(XmlNode node, 
		string schema, SortedList vList)
	    {
			// Create the table object and get its name
			TableObject tObj = new TableObject(node);
			// Views are parsed the same way as tables, so key and nullability lists fill from the
			// same XML.
			tObj.ObjType = ObjectType.VIEW; 
			// Overrides any schema set during parsing; the schema argument is the one that counts.
			tObj.SchemaName = schema;

			// If that table is not already there we add it to the
			// our sorted list
			if(tObj.Name != null && !vList.Contains(tObj.Name))
			{
				// Keyed by table name only, so views with the same name in one call collapse to
				// the first one.
				vList.Add(tObj.Name, tObj);
			}
	    } // End static method TheViewListObjects

        //==========================================================
	    // Static method - Takes a given node and creates a table
	    // object and adds it to the sorted list table list
	    //==========================================================
	    public static void AddToTheTableObjectList(XmlNode node, 
            string schema, SortedList pkTables, SortedList tList)
	    {
			// Create the table object and get its name
			TableObject tObj = new TableObject(node);
			tObj.SchemaName = schema;

			// If that table is not already there we add it to the
			// our sorted list
			if(tObj.Name != null && !tList.Contains(tObj.Name))
			{
				// Has Primary keys optional
				if(pkTables != null && tObj.PrimaryKeys != null && tObj.PrimaryKeys.Count != 0)
				{
					// Checked against tList only, so a pkTables already holding this name throws
					// on Add.
					pkTables.Add(tObj.Name, tObj);
				}

				// Nameless tables, from a blank TABNAME, never reach either list.
				tList.Add(tObj.Name, tObj);
			}
	    } // End static method TheTableObjects

        //==========================================================
        // Static method - Takes a given node and creates a stored
        // procedure object and adds it to the sp array list
        //==========================================================
        public static void AddToTheSpObjectList(XmlNode node, 
		    string schema,
            ArrayList spArrayList, ModelConn mc)
        {
			// Create the sp object and get its name
			StoredProcObject spObj = new StoredProcObject(
				node,
				mc,
				FormatFlags.Default);

			// Also skips silently when no list is given, so the object is built and then
			// discarded.
			if(spObj.SPName != null && spObj.SPName.Trim().Length != 0 &&
                spArrayList != null)
			{
				spArrayList.Add(spObj);
			}
	    } // End static method TheSpObjects
        
	    //==========================================================
        // Constructor - Sets the schema properties without
	    // loading any tables, procedures or views
        //==========================================================
        public SchemaObject(string name, ModelConn mc, Model model,
        		string connXml)
        {
			// All load flags are false, so nothing is fetched; the lists are set to null
			// afterwards.
			internalInitialization(name, false, false, false, mc, model,
				connXml);

			ListOfTables = null;
			ListOfTablesWithPrimaryKeys = null;
			ListOfViews = null;
			ListOfSpArray = null;
        } // End constructor

	    //==========================================================
        // Constructor - Only sets the schema name
        //==========================================================
        public SchemaObject(string name)
        {
			// Leaves the connection, model and connection XML null, so the load methods cannot be
			// used on this instance.
			Name = name;

			ListOfTables = null;
			ListOfTablesWithPrimaryKeys = null;
			ListOfViews = null;
			ListOfSpArray = null;

        } // End constructor

        //==========================================================
        // Constructor - Sets the schema properties and optionally
        // loads the tables, procedures and views
        //==========================================================
        public SchemaObject(string name, bool loadTbls, bool loadProcs,
        	bool loadViews, ModelConn mc, Model model,
        		string connXml)
        {
			internalInitialization(name, loadTbls, loadProcs, 
				loadViews, mc, model, connXml);
        } // End constructor

        //==========================================================
        // Helper method - used to set local properties and 
        // call the static init methods on DB2SQLParserAnalyzer
        //==========================================================
        public void internalInitialization(string name, bool loadTbls, bool loadProcs,
        	bool loadViews, ModelConn mc, Model model,
        		string connXml)
		{
			if(connXml == null || connXml.Trim().Length == 0)
			{
				// Falls back to connection XML derived from mc when none or blank is given.
				connXml = DB2SQLParserAnalyzer.GetConnXMLFromModelConn(mc);
			}

			// Reset so a schema built without loading tables has no key list left over.
			ListOfTablesWithPrimaryKeys = null;
			ConnXml = connXml;
			ModelObject = model;
			ModelConnObject = mc;
			Name = name;
			// Worked out from the name alone, before any loading.
			IsSystemSchema = DB2SQLParserAnalyzer.IsSystemSchema(name);

			if(loadTbls)
			{
				// Order matters only in that each load replaces its own list; the loads do not
				// depend on each other.
				LoadTheTables();
			}

			if(loadProcs)
			{
				LoadTheSPs();
			}

			if(loadViews)
			{
				LoadTheViews();
			}
		} // End helper constructor method
	    
	    //==========================================================
        // Method uses the static methods in this class and loads
	    // a given schema's views
        //==========================================================
	    public void LoadTheViews()
	    {
		    // Get a list of the current schema objects
		    ListOfViews = GetTheViewObjects(
			    Name, ModelConnObject, ModelObject);
	    } // End method to load the schema's views	 

        //==========================================================
	    // Method uses the static methods in this class and loads
	    // a given schema's tables
        //==========================================================
        public void LoadTheTables()
	    {
		    // Get a list of the current schema objects
		    ListOfTablesWithPrimaryKeys = new SortedList();

		    // The key list is created first so the table load can fill it while it scans.
		    ListOfTables = GetTheTableObjects(
			    Name, 
			    ModelConnObject, 
			    ModelObject,
				ListOfTablesWithPrimaryKeys);
	    } // End method to load the schema's tables	 

        //==========================================================
        // Method uses the static methods in this class and loads
        // a given schema's tables
        //==========================================================
        public void VSLoadTheTables(VSConnection vsConn)
        {
            // Get a list of the current schema objects
            ListOfTablesWithPrimaryKeys = new SortedList();

            // Same as LoadTheTables, but the tables come through the VS connection.
            ListOfTables = VSGetTheTableObjects(
                vsConn,
                Name, 
                ModelConnObject, 
                ModelObject,
                ListOfTablesWithPrimaryKeys);
        } // End method to load the schema's tables	 

        //==========================================================
        // Method uses the static methods in this class and loads
        // a given schema's stored procedures
        //==========================================================
        public void LoadTheSPs(){

		    // Get a list of the current schema objects
		    ListOfSpArray = GetTheSPObjects(
			    Name, ModelConnObject, ModelObject);
        } // End method to load the schema's stored procedures
	} // End class SchemaObject

} // End MUI namespace
