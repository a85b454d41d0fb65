/*
 * Writes generated DDL text to a uniquely named file in a per-connection server_files folder,
 * strips a path down to its bare file name, and turns cached object XML into a DataSet with one
 * table. convertXmlStringToDataSet walks the same child elements twice. The first pass fixes the
 * column set from the first element named like the table. The second pass adds one row per such
 * element, filling columns from the element's children by tag. Exceptions in writeDDLFile,
 * getFileStub and convertXmlStringToDataSet are caught and shown in a message box, and the method
 * returns what it holds at that point: null, or an empty stub.
 */
using System;
using System.IO;
using System.Windows.Forms;

using System.Xml;
using System.Xml.XPath;

using System.Data;

using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vutlx;

// db2vcutl.dll : .NET Class Library supporting xml infrastructures 
namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Holds no state; the members shown besides the empty constructor are static.
    /// </summary>
    public class XmlProcessor
    {
        public XmlProcessor()
        {
        }
        
        /// <summary>
        /// Returns the full path of the written file, or null when any step fails. objectTypeStr is
        /// also the folder name with "S" appended, so "TABLE" writes into
        /// ...\server_files\&lt;connName&gt;\TABLES. Only the exact strings "TABLE" and "VIEW" give
        /// the file a prefix.
        /// </summary>
        public static string writeDDLFile(string objectTypeStr
            , string fileContents, string connName)
        {
            string path = null;
            try
            {
                string connCache = null;
                // An unusable connection name ends the call before any folder is touched.
                if (!StringUtil.bIsStringValid(connName))
                {
                    return path;
                }
                string uCache = FileUtil.getDefaultCacheLocation(true);
                if (StringUtil.bIsStringValid(uCache))
                {
                    // The cache location is cut at its last backslash, so "a\b\c" becomes "a\b". A
                    // location with no backslash makes LastIndexOf return -1; Substring then
                    // throws, and the catch below shows the message.
                    string cacheLoc = uCache.Substring(0, uCache.LastIndexOf("\\"));
                    // connName is changed by reference. The createCacheLocation call below
                    // therefore receives the file-friendly form only when the default cache
                    // location was usable.
                    FileUtil.fixNameToFileFriendly(ref connName);
                    connCache = cacheLoc + "\\" + "server_files" + "\\" + connName; 
                }
                if (!FileUtil.createCacheLocation(true, connName))
                {
                    return path;
                }
                // Only TABLE and VIEW get a prefix; any other type leaves filePrefix empty, and the
                // comparisons are case sensitive.
                string filePrefix = "";
                if (string.Compare(objectTypeStr, ObjectType.TABLE.ToString(), false) == 0)
                {
                    filePrefix = "ibmdbtbl";
                }
                else if (string.Compare(objectTypeStr, ObjectType.VIEW.ToString(), false) == 0)
                {
                    filePrefix = "ibmdbvw";
                }
                // connCache stays null when the default cache location was unusable, so nothing is
                // written and null is returned.
                if (StringUtil.bIsStringValid(connCache))
                {
                    string fileName = "";

                    string dirStr = connCache + "\\" + objectTypeStr + "S";
                    if (!Directory.Exists(dirStr))
                    {
                        Directory.CreateDirectory(dirStr);
                    }
                    ObjectType objectType = XmlObjectUtil.getObjectTypeFromString(objectTypeStr);
                    FileStream fs = null;
                    // createUniqueFile hands back the open stream through fs; a null stream means
                    // no file was made.
                    FileUtil.createUniqueFile(dirStr, objectType, filePrefix, "_tmp", out fs);
                    if (fs == null)
                    {
                        return path;
                    }
                    else
                    {
                        // Open file for writing 
                        StreamWriter sw = new StreamWriter(fs);
                        try
                        {
                            sw.Write(fileContents);
                        }
                        finally
                        {
                            // The writer is closed first so its buffered text reaches the stream;
                            // fs.Name can still be read after both are closed.
                            sw.Close();
                            fs.Close();
                        }
                        // The path is taken only once the contents are written and closed, so a
                        // write failure leaves path null when the exception is caught and shown.
                        path = fs.Name;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return path;
        }

        /// <summary>
        /// Returns the file name without directory or extension, so "dir\name.ext" gives "name". An
        /// unusable input gives an empty string.
        /// </summary>
        public static string getFileStub(string fullyQualifiedFileName)
        {
            string fileStub = "";
            try
            {
                if (StringUtil.bIsStringValid(fullyQualifiedFileName))
                {
                    fileStub = System.IO.Path.GetFileNameWithoutExtension(fullyQualifiedFileName);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            return fileStub;
        }
        
        // map cache xml to datatable
        public static DataSet convertXmlStringToDataSet(string dtableName, string xmlString, out string refTimeStamp)
        {
            refTimeStamp = "";
            XmlNodeList nodes = null;
            XmlDocument xmlDoc = new XmlDocument();
            DataSet ds = null;
            try
            {
                // An empty xmlString skips parsing. xmlDoc is then the fresh document with no root
                // element, so the check below fails and null is returned.
                if (StringUtil.bIsStringValid(xmlString) && !XmlUtil.bIsValidXml(xmlString, out xmlDoc))
                {
                    return ds;
                }
                if (xmlDoc != null && xmlDoc.DocumentElement != null)
                {
                    // The root element's name becomes the DataSet name and decides where the row
                    // elements sit.
                    string dSetName = xmlDoc.DocumentElement.Name.ToString();
                    if ((dtableName == null) || (dtableName.Length == 0))
                    {
                        return ds;
                    }
                    DataTable tbl = new DataTable(dtableName);
                    XmlNodeList cols = null;
                    // The comparison ignores case. TABLE and VIEW roots keep their rows under a
                    // COLUMNS child, whose refreshTimeStamp is reported. Any other root keeps its
                    // rows directly beneath itself and supplies the timestamp itself.
                    if (string.Compare(dSetName, ObjectType.TABLE.ToString(), true) == 0 ||
                         string.Compare(dSetName, ObjectType.VIEW.ToString(), true) == 0)
                    {
                        XmlNode colsNode = xmlDoc.DocumentElement.SelectSingleNode(CacheElem.COLUMNS.ToString());
                        if (colsNode != null)
                        {
                            refTimeStamp = XmlUtil.getXmlAttribute(colsNode.OuterXml, CacheElem.refreshTimeStamp.ToString());
                            cols = colsNode.ChildNodes;
                        }
                    }
                    else
                    {
                        refTimeStamp = XmlUtil.getXmlAttribute(xmlDoc.DocumentElement.OuterXml, CacheElem.refreshTimeStamp.ToString());
                        cols = xmlDoc.DocumentElement.ChildNodes;
                    }
                    string colTag = "", tblCol = "";
                    if (cols != null && cols.Count != 0)
                    {
                        foreach (XmlNode col in cols)
                        {
                            // The match is case sensitive and only the first matching element is
                            // used, because each branch ends with break. If nothing matches, the
                            // table keeps no columns and every row later gets no values.
                            if (string.Compare(col.Name, dtableName, false) == 0) // find first set of columns to build dynamic table
                            {
                                // "INDEX" gets 7 columns, "TRIGGER" 8, and any other table name
                                // 14. Each column name is the CNLS.loadString result for its key,
                                // so row values must map through the same lookup.
                                if (string.Compare("INDEX", dtableName, false) == 0)
                                {
                                    tbl.Columns.Add(CNLS.loadString("INDNAME"));
                                    tbl.Columns.Add(CNLS.loadString("INDSCHEMA"));
                                    tbl.Columns.Add(CNLS.loadString("COLNAMES"));
                                    tbl.Columns.Add(CNLS.loadString("UNIQUERULE"));
                                    tbl.Columns.Add(CNLS.loadString("INDEXTYPE"));
                                    tbl.Columns.Add(CNLS.loadString("COLCOUNT"));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.REMARKS.ToString()));
                                    
                                    break;
                                }
                                else if (string.Compare("TRIGGER", dtableName, false) == 0)
                                {
                                    tbl.Columns.Add(CNLS.loadString("TRIGSCHEMA"));
                                    tbl.Columns.Add(CNLS.loadString("TRIGNAME"));
                                    tbl.Columns.Add(CNLS.loadString("DEFINER"));
                                    tbl.Columns.Add(CNLS.loadString("TRIGTIME"));
                                    tbl.Columns.Add(CNLS.loadString("TRIGEVENT"));
                                    tbl.Columns.Add(CNLS.loadString("GRANULARITY"));
                                    tbl.Columns.Add(CNLS.loadString("TEXT"));                                   
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.REMARKS.ToString()));
                                    break;
                                }
                                else
                                {
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.COLNAME.ToString()));
                                    tbl.Columns.Add(CNLS.loadString("COLNO"));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.UDSCHEMA.ToString()));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.TYPENAME.ToString()));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.LENGTH.ToString()));
                                    tbl.Columns.Add(CNLS.loadString("SOURCETYPE"));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.SCALE.ToString()));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.NULLS.ToString()));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.KEYSEQ.ToString()));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.IDENTITY.ToString()));
                                    tbl.Columns.Add(CNLS.loadString(CacheElem.REMARKS.ToString()));
                                    tbl.Columns.Add(CNLS.loadString("SOURCETYPEID"));
                                    tbl.Columns.Add(CNLS.loadString("DATATYPEID"));
                                    tbl.Columns.Add(CNLS.loadString("ORDINAL_POSITION"));
                                    
                                    break;
                                }
                            }
                        }
                    }
                    
                    DataRow tblRow = null;
                    string val = null;
                    if (string.Compare(dSetName, ObjectType.TABLE.ToString(), true) == 0 ||
                         string.Compare(dSetName, ObjectType.VIEW.ToString(), true) == 0)
                    {
                        XmlNode colsNode = xmlDoc.DocumentElement.SelectSingleNode(CacheElem.COLUMNS.ToString());
                        if (colsNode != null)
                        {
                            cols = colsNode.ChildNodes;
                        }
                    }
                    else
                    {
                        cols = xmlDoc.DocumentElement.ChildNodes;
                    }
                    if (cols != null && cols.Count != 0)
                    {
                        // Every child element named exactly dtableName becomes one row, in
                        // document order.
                        foreach (XmlNode col in cols) // populate the data-table 
                        {
                            if (string.Compare(col.Name, dtableName, false) == 0)
                            {
                                nodes = col.ChildNodes;

                                tblRow = tbl.NewRow();

                                foreach (XmlNode node in nodes
                                )
                                {
                                    val = node.InnerText;
                                    colTag = node.Name;
                                    // A child's tag becomes its column through CNLS.loadString.
                                    // For INDEX, CREATOR is mapped to INDSCHEMA and NAME to
                                    // INDNAME; UDTYPE maps to TYPENAME for any table.
                                    tblCol = CNLS.loadString(colTag);
                                    if (string.Compare("INDEX", dtableName, false) == 0)
                                    {
                                        if (string.Compare(colTag, "CREATOR", false) == 0)
                                        {
                                            tblCol = CNLS.loadString("INDSCHEMA");
                                        }
                                        else if (string.Compare(colTag, CacheElem.NAME.ToString(), false) == 0)
                                        {
                                            tblCol = CNLS.loadString("INDNAME");
                                        }
                                    }
                                                                       
                                    if (string.Compare(colTag, "UDTYPE", false) == 0)
                                    {
                                        tblCol = CNLS.loadString(CacheElem.TYPENAME.ToString());
                                    }
                                    // A value is stored only when a column of that name exists.
                                    // TABNAME and TABSCHEMA children are dropped even if such a
                                    // column exists. For
                                    // <COLUMN><COLNAME>ID</COLNAME><TABNAME>T</TABNAME></COLUMN>
                                    // with dtableName "COLUMN", the row gets "ID" in the COLNAME
                                    // column and nothing from TABNAME. Columns with no child stay
                                    // DBNull.
                                    if (tbl.Columns.Contains(tblCol) && val != null && StringUtil.bIsStringValid(colTag) && StringUtil.bIsStringValid(tblCol) && string.Compare(colTag, CacheElem.TABNAME.ToString(), false) != 0 && string.Compare(colTag, CacheElem.TABSCHEMA.ToString(), false) != 0)
                                    {
                                        tblRow[tblCol] = val;
                                    }
                                }
                                tbl.Rows.Add(tblRow);  // add col Element to Columns data table 
                            }
                        }

                        // The DataSet is made only when row candidates exist, so a valid root with
                        // no children still yields null.
                        ds = new DataSet(dSetName);

                        ds.Tables.Add(tbl);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("In convertXmlStringToDataSet: " + e.Message);
            }
            return ds;
        }


    }  // XmlProcessor class
}
