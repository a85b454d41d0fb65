using System;
using System.Collections;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vcmui.gui
{

	//=========================================================
	// Class TableObject - Reads an XML buffer representing 
	// DB2 table or view and provides access to columns, primary keys 
	// and data types for each column.
	//
	// Privates: 1) m_columnList - a SortedList representing columns
	//	    2) m_primaryKeys - a SortedList representing 
	//	       primary key columns
	//	    3) m_colDb2Dtypes - a SortedList representing 
	//	       data types
	//          4) m_colNullableList - a SortedList representing 
	//             Nullable attributes
	//	    5) m_tableName - Name of this table
	//	    6) m_schemaName - schema name of this table
	//==========================================================
	public class TableObject 	  
	{
	     
	    /// <summary>
	    /// Null until initialize resolves TABNAME; stays null when TABNAME is missing or blank, and
	    /// SchemaObject then skips the table.
	    /// </summary>
	    private string m_tableName = null;
	    private XmlNode m_tblNode = null;
		private SortedList m_columnList = null;
	    /// <summary>
	    /// Keyed by KEYSEQ minus one, so key order starts at 0; values are column names.
	    /// </summary>
	    private SortedList m_primayKeys = null;
	    private SortedList m_colDb2Dtypes = null;
		private SortedList m_colNullableList = null; 
	    private string m_schemaName = null;
		/// <summary>
		/// Defaults to TABLE; callers set VIEW after construction when loading views.
		/// </summary>
		public ObjectType ObjType = ObjectType.TABLE;
        /// <summary>
        /// Reflects only the TYPE of the last column read, since initialize overwrites it per
        /// column.
        /// </summary>
        public bool NickName = false;
        
		//=========================================================
		// Constructor - Takes XmlNode to represent table definition
		//==========================================================
	    public TableObject(XmlNode tblNode)
	    {
	        m_tblNode = tblNode;
			m_tableName = null;
			m_schemaName = null;
			m_columnList = new SortedList();
			m_colDb2Dtypes = new SortedList();
			m_primayKeys = new SortedList();
			m_colNullableList = new SortedList();
	        NickName = false; 
			// Must run after the lists are created, because initialize clears and fills them.
			initialize();
	    } // End constructor - takes XmlNode

		//=========================================================
		// Constructor - Takes the schema name and the table name
		//==========================================================
		public TableObject(string schemaName, string tableName)
		{
			// This constructor never reads XML, so all four lists stay empty until a caller fills
			// them.
			m_tableName = tableName;
			m_schemaName = schemaName;
			m_columnList = new SortedList();
			m_colDb2Dtypes = new SortedList();
			m_primayKeys = new SortedList();
			m_colNullableList = new SortedList();
            NickName = false; 
		} // End constructor 
		
		//=========================================================
		// Gets and sets the schema name for this table
	    //==========================================================
		public string SchemaName
		{
			get {return m_schemaName;}
			set {m_schemaName=value;}
		} // End schema name

		//=========================================================
		// Read only property to get to the table name
		//==========================================================
	    public string Name
	    {
	        get {return m_tableName;}
	    } // End table name

		//=========================================================
		// Direct access to the columns SortedList
		//==========================================================
		public SortedList Columns
	    {
			get{return m_columnList;}
	    } // End columns

		//=========================================================
		// Direct access to the primary keys SortedList
		//==========================================================
		public SortedList PrimaryKeys
		{
			get{return m_primayKeys;}	
		} // End pirmary keys

		//=========================================================
		// Direct access to the data types SortedList
		//==========================================================
		public SortedList ColDB2DataTypes
		{
			get {return m_colDb2Dtypes;}
		} // End data types

		//=========================================================
		// Direct access to the Nullable attribute SortedList
		//==========================================================
		public SortedList NullableAttributes
		{
			get {return m_colNullableList;}
		} // End nullable attributes

		//=========================================================
		// Init Method - Takes the XmlNode table object and 
		//  gets the columnnames, data types and primary keys
		//==========================================================
	    private void initialize()
	    {
	        string colName;
	        string tmpStr;
			string tmpStrKeyseq;
			string currColnull;
			string currttype;
			bool nullableAttr;

			// Clear our global sortedlists
			m_columnList.Clear();
			// Clearing keeps the lists free of stale entries if initialize runs again on the same
			// instance.
			m_primayKeys.Clear();
			m_colDb2Dtypes.Clear();
			m_colNullableList.Clear();

			// Not really ColName, table name!
			m_tableName = 
				db2vcmui.nongui.utilities.Utilities.
				FormatUserIdentifier(
				db2vcmui.nongui.utilities.Utilities.
		       FormatModelIdentifier(
    		   db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(m_tblNode,"TABNAME")));

			// A blank name aborts before any column is read, leaving every list empty.
			if(m_tableName == null || m_tableName.Trim().Length == 0)
			{
				m_tableName = null;
				return;
			}

			// An empty COLUMNS element gives an empty node list, so the loop is skipped and the
			// lists stay empty.
			XmlNodeList colnodes = m_tblNode.SelectNodes("COLUMNS/COLUMN");

            // The COLNO may be missing so make it numeric
	        int icolno = -1;

			int colCount = 0; 
	        foreach (XmlNode node in colnodes)
	        {
				// Incremented before use, so the first column gets position 0.
				icolno++;
	            colName = 
					db2vcmui.nongui.utilities.Utilities.
					FormatUserIdentifier(
				db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(
				db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node,"COLNAME")));

	            tmpStr = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node,"COLNO");

	            if(tmpStr == null) 
	            {
	                // Fallback position when COLNO is absent; the value is not used for keying
	                // below.
	                tmpStr = icolno.ToString();
	            }

				tmpStrKeyseq = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node,"KEYSEQ");

				currColnull = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node,"NULLS");
				currttype = db2vcmui.nongui.utilities.Utilities.GetChildNodeToString(node,"TYPE");
                // True only when TYPE trims and upper-cases to exactly "N"; "n " counts, "NN" does
                // not.
                NickName = (currttype != null && currttype.Trim().Length != 0 && 
                     currttype.Trim().ToUpperInvariant().Equals("N"));

				if(currColnull == null) 
				{
					// A missing NULLS element counts as nullable; a present one is nullable only
					// for "Y".
					nullableAttr = true;  // Assume nullable
				} 
				else 
				{
					// null='Y' -> nullable as well
					nullableAttr = currColnull.Trim().ToUpperInvariant().Equals("Y");
				} // End if-then-else null column
					
				// then store the data types, indexed by column position 
				// (index position)
				int lmyInt;
				try
				{
					// Keys come from the running counter, not COLNO, so columns are numbered 0, 1,
					// 2 in document order.
					lmyInt = colCount++;					
				}
				catch (Exception)
				{
					continue;
				}	

				// The counter is unique per column, so this check always passes; all three lists
				// share the same key.
				if(!m_columnList.Contains(lmyInt))
				{
					m_columnList.Add(lmyInt,colName);
 
					IBMDB2DataType dtype = new IBMDB2DataType();
					dtype = dtype.SelfInitialize(node);
					m_colDb2Dtypes.Add(lmyInt,dtype);

					m_colNullableList.Add(lmyInt,nullableAttr);
				}

				// KEYSEQ "0", blank or absent marks a non-key column.
				if(tmpStrKeyseq != null && tmpStrKeyseq.Trim().Length != 0 &&
				   !tmpStrKeyseq.Equals("0")) 
			    {
				    // Then store primary keys, indexed by keyseq#  (seq position)
					try
					{
						// Starts at position 0
					    int imyInt = Int32.Parse(tmpStrKeyseq.Trim()) -1;
					    // A duplicate KEYSEQ makes SortedList.Add throw, and a non-numeric one
					    // makes Parse throw; both are swallowed, so that column is left out of the
					    // keys.
					    m_primayKeys.Add(imyInt,colName);
					}
					catch (Exception)
					{
					}
			    } // End if-then this is a primary key

	        } // End for each node
	    } // End initialize
	} // End class TableObject

} // End namespace
