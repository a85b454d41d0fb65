/*
 * Models one database table, with its columns, primary key, unique and foreign keys, indexes,
 * check constraints and privileges, and converts it to and from a "NewDataSet/TABLE" XML layout.
 * SetTableXML reads catalog XML in a fixed order: table attributes first, then columns, then the
 * key, constraint, trigger, index and privilege sections, each handed as its own XML string to the
 * matching Set method. GetXML writes the attributes, columns, keys and check constraints back out.
 * IsDirty compares that text for an original and a current table, then checks indexes, triggers
 * and privileges separately. Clone copies the key, index, constraint and privilege collections
 * into fresh lists, and the Execute and UI property methods cast Parent to DataConn and delegate
 * to its connection's TablesFolderProvider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Reflection;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Represents a database table with its columns, keys, indexes, check constraints and privileges.
    /// </summary>
    public class Table : ColumnsCore, ITable
    {
        #region "Type Definitions"
        /// <summary>
        /// Enumerates the types of ordering for a TableColumn
        /// </summary>
        [Obfuscation(Exclude = true, ApplyToMembers = true, Feature = "renaming")]
        public enum ORDER_TYPES
        {
            /// <summary>
            /// Ascending order
            /// </summary>
            ASC,//we require internal value to be 0
            
            /// <summary>
            /// Descending order
            /// </summary>
            DESC//internal value is 1
        };
        #endregion "Type Definitions"

        //this is used to rename a table during clone operation.
        /// <summary>
        /// Clone number.
        /// </summary>
        public static int m_CloneNum = 1;


        /// <summary>
        /// This is the constructor for the Table class. It will initailize the data structures
        /// for storing the Unique, Foreign Keys etc.
        /// </summary>
        public Table()
        {
            // The key and constraint lists must be non-null, because the Set*Xml methods return
            // early when their list is null.
            UniqueKeyList = new SortedList();
            ForeignKeyList = new SortedList();
            CheckConstraintList = new SortedList();
            // IndexList in particular must exist before SetIndexXml runs, because that method
            // calls IndexList.ContainsKey without a null test. A null IndexList makes the first
            // parsed index throw, and the caught exception then ends the whole index load.
            IndexList = new SortedList();
        }

        #region Properties

        /// <summary>
        /// This is the Primary key
        /// </summary>
        public PrimaryKey Primary_Key;

        /// <summary>
        /// Starts false and is assigned only inside the column loop of SetColumnsXml. A load with
        /// no COLUMN rows, or with no connection, therefore leaves it false. SetFKeysXml and
        /// SetPrivilegesSetXML then take their non-SUPPORTS_INFORMIX paths even on a connection
        /// that reports that feature.
        /// </summary>
        private bool informixSupported;

        /// <summary>
        /// A list of all unique keys
        /// </summary>
        public SortedList UniqueKeyList;
        /// <summary>
        /// A list of all foreign keys <see cref="IBM.Data.Tools.BravoZa.ForeignKey"/>
        /// </summary>
        public SortedList ForeignKeyList;

        /// <summary>
        /// A list of all Indexes
        /// </summary>
        public SortedList IndexList;

        /// <summary>
        /// A list of all Check constraints.
        /// </summary>
        public SortedList CheckConstraintList;

        /// <summary>
        /// Gets the primry key.
        /// </summary>
        public IPrimaryKey PrimaryKeyProp
        {
            get
            {
                return Primary_Key;
            }
            set
            {
                // The setter casts to the concrete PrimaryKey class, so assigning another
                // IPrimaryKey implementation throws InvalidCastException. A null passes through
                // and clears the key, and GetPKeysXml then treats the table as having no primary
                // key.
                Primary_Key = (PrimaryKey)value;
            }
        }

        /// <summary>
        /// Gets the list of Unique Keys
        /// </summary>
        public SortedList UniqueKeyListProp
        {
            get
            {
                return UniqueKeyList;
            }
            set
            {
                // The list properties hand out and replace the same instances as the public
                // fields. Code that holds a returned SortedList therefore sees the later Clear
                // calls made by the Set methods. Assigning null makes SetUKeysXml return before
                // parsing and makes GetUKeysXml write nothing.
                UniqueKeyList = value;
            }
        }

        /// <summary>
        /// Gets the list of Foreign Keys.
        /// </summary>
        public SortedList ForeignKeyListProp
        {
            get
            {
                return ForeignKeyList;
            }
            set
            {
                ForeignKeyList = value;
            }
        }

        /// <summary>
        /// Gets the list of indexes.
        /// </summary>
        public SortedList IndexListProp
        {
            get
            {
                return IndexList;
            }
            set
            {
                IndexList = value;
            }
        }

        /// <summary>
        /// Gets the list of Check constraints.
        /// </summary>
        public SortedList CheckConstraintListProp
        {
            get
            {
                return CheckConstraintList;
            }
            set
            {
                CheckConstraintList = value;
            }
        }


        /// <summary>
        /// Suffix counter for constraint names renamed during a Clone load. SetPKeysXml,
        /// SetUKeysXml and SetFKeysXml share it, and each increments it once for every new key in
        /// Clone mode, even when the platform test does not rename. Example: a clone with one
        /// primary, one unique and one foreign key on an "AS400" connection gets suffixes 0, 1 and
        /// 2 in that order. Nothing in this class resets it, so a second Clone load on the same
        /// instance continues the count.
        /// </summary>
        private int conscounter = 0;

        /// <summary>
        /// Database specific table space in which this table resides
        /// </summary>
        protected string m_tableSpace = Provider.Common.VSTable.DEFAULT_TABLESPACE;

        /// <summary>
        /// Database specific table space in which this table resides
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string TableSpace
        {
            get
            {
                return m_tableSpace;
            }

            set
            {
                // A blank value is stored as null, not as an empty string.
                if (value == null || value.Trim().Length == 0)
                {
                    m_tableSpace = null;
                    return;
                }
                // Non-blank input goes through FormatUserIdentifier on every assignment.
                // SetTableXML has already run the value through FormatModelIdentifier, so a loaded
                // tablespace passes through both formatters, in that order.
                m_tableSpace = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        /// <summary>
        /// Type of table. Possible values are MATERIALIZED_QUERY_TABLE or MQT.
        /// </summary>
        protected string m_tableType;

        /// <summary>
        /// Type of table. Possible values are MATERIALIZED_QUERY_TABLE or MQT.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string TableType
        {
            get
            {
                return m_tableType;
            }

            set
            {
                // A blank value is stored as null, not as an empty string.
                if (value == null || value.Trim().Length == 0)
                {
                    m_tableType = null;
                    return;
                }
                // TableType is formatted the same way, so the raw TYPE text from SetTableXML is
                // stored only after FormatUserIdentifier. SetTableXML does not skip a blank TYPE
                // element as it does TBSPACE, so a blank TYPE clears the value to null.
                m_tableType = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        #endregion

        #region Overriden Server Methods

        /// <summary>
        /// This method gets the xml that represents this Table
        /// </summary>
        /// <returns>String variable</returns>
        public override string GetXML()
        {
            // The result starts empty and is replaced only after the whole document is built. Any
            // exception while building makes the method log and return "". The early return when
            // the TABLE node cannot be created also returns "", and it skips the exit trace call
            // at the end.
            string xml = "";
            XmlDocument xdoc = new XmlDocument();
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
                VsaiDB2Trace.FncEntry(425);
                XmlElement newDataSetNode = xdoc.CreateElement("NewDataSet");

                xdoc.AppendChild(newDataSetNode);
                XmlNode tableNode = null;
                // The root is NewDataSet with a single TABLE child, and every later element is
                // appended below that TABLE node. SetTableXML reads the same NewDataSet/TABLE
                // paths.
                tableNode = createAndAppendNode(xdoc, "TABLE", newDataSetNode);
                if (tableNode == null)
                    return xml;

                XmlNode tabNameNode = null;

                tabNameNode = createAndAppendNode(xdoc, "TABNAME", tableNode);
                if (tabNameNode != null)
                    tabNameNode.InnerText = Name;

                tabNameNode = null;
                tabNameNode = createAndAppendNode(xdoc, "TBSPACE", tableNode);
                // The TBSPACE element is appended even when TableSpace is null after a blank
                // assignment. The set of elements then does not depend on which values are filled,
                // only their text does.
                if (tabNameNode != null)
                    tabNameNode.InnerText = TableSpace;

                tabNameNode = null;
                tabNameNode = createAndAppendNode(xdoc, "TABSCHEMA", tableNode);
                if (tabNameNode != null)
                    tabNameNode.InnerText = this.SchemaName;

                tabNameNode = null;
                tabNameNode = createAndAppendNode(xdoc, "REMARKS", tableNode);
                if (tabNameNode != null)
                    tabNameNode.InnerText = Comment;

                // Sections follow in the fixed order COLUMNS, PRIMARYKEYS, UNIQUEKEYS,
                // FOREIGNKEYS, CONSTRAINTS, and each helper adds its element only when it has
                // something to write. IsDirty compares this text as strings, so changing the order
                // or adding a section changes what counts as a difference between two tables.
                GetColumnsXml(xdoc, tableNode);

                GetPKeysXml(xdoc, tableNode);

                GetUKeysXml(xdoc, tableNode);

                GetFKeysXml(xdoc, tableNode);

                GetCheckConstraintXml(xdoc, tableNode);

                // OuterXml is taken from a document with no declaration and no added whitespace.
                // Two tables with the same content and the same collection order therefore give
                // identical strings.
                xml = xdoc.OuterXml;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(425, 1, "Error in GetXML for Table Columns");
                VsaiDB2Trace.FncData(425, 2, exc.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
            return xml;
        }

        /// <summary>
        /// This method gets the xml that represents this Table
        /// </summary>
        /// <param name="viewActivated">Icons view state</param>
        /// <returns>String variable</returns>
        public string GetXML_perf(bool[] viewActivated)
        {
            // Builds the same document as GetXML, but each section is included only when its
            // viewActivated flag is set. With entries 0, 1 and 4 all true, the text matches GetXML
            // for the same table. An array shorter than five entries throws inside the try block,
            // and the method then logs and returns "".
            string xml = "";
            XmlDocument xdoc = new XmlDocument();
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
                VsaiDB2Trace.FncEntry(424);
                XmlElement newDataSetNode = xdoc.CreateElement("NewDataSet");

                xdoc.AppendChild(newDataSetNode);
                XmlNode tableNode = null;
                tableNode = createAndAppendNode(xdoc, "TABLE", newDataSetNode);
                if (tableNode == null)
                    return xml;

                XmlNode tabNameNode = null;

                tabNameNode = createAndAppendNode(xdoc, "TABNAME", tableNode);
                if (tabNameNode != null)
                    tabNameNode.InnerText = Name;

                tabNameNode = null;
                tabNameNode = createAndAppendNode(xdoc, "TBSPACE", tableNode);
                if (tabNameNode != null)
                    tabNameNode.InnerText = TableSpace;

                tabNameNode = null;
                tabNameNode = createAndAppendNode(xdoc, "TABSCHEMA", tableNode);
                if (tabNameNode != null)
                    tabNameNode.InnerText = this.SchemaName;

                tabNameNode = null;
                tabNameNode = createAndAppendNode(xdoc, "REMARKS", tableNode);
                if (tabNameNode != null)
                    tabNameNode.InnerText = Comment;

                // Entry 0 selects columns, entry 1 selects all three key kinds and entry 4 selects
                // check constraints. Entries 2 and 3 are not used here.
                if (viewActivated[0])
                    GetColumnsXml(xdoc, tableNode);
                if (viewActivated[1])
                {
                    GetPKeysXml(xdoc, tableNode);

                    GetUKeysXml(xdoc, tableNode);

                    GetFKeysXml(xdoc, tableNode);
                }
                if (viewActivated[4])
                    GetCheckConstraintXml(xdoc, tableNode);

                xml = xdoc.OuterXml;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(424, 1, "Error in GetXML for Table Columns");
                VsaiDB2Trace.FncData(424, 2, exc.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
            return xml;
        }

        /// <summary>
        /// This method sets the table properties from the xml string
        /// </summary>
        /// <param name="xml"> xml string.</param>
        public override void SetXML(string xml)
        {
            // Plain SetXML always loads in Open mode. Loaded columns, keys, constraints, indexes
            // and privileges get ActionFlag NONE, and no clone renaming takes place.
            SetTableXML(xml, DesignerOpenMode.Open);
        }

        /// <summary>
        /// This method sets the table properties from the xml string
        /// </summary>
        /// <param name="xml">xml string.</param>
        /// <param name="mode">DesignerOpenMode.</param>
        public void SetTableXML(string xml, DesignerOpenMode mode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
                VsaiDB2Trace.FncEntry(422);

                // A null or blank string returns before anything changes, so the table keeps its
                // current name, columns and keys.
                if (xml == null || xml.Trim().Length == 0)
                    return;

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);
                XmlNode newDataSetNode = xdoc.SelectSingleNode("NewDataSet");

                XmlNode nameNode = null;

                // Element names are looked up in upper case first and then in lower case, because
                // XPath name matching is case-sensitive. Only TABNAME and TABSCHEMA have the
                // lower-case fallback. TBSPACE, TYPE and REMARKS are read only in upper case.
                nameNode = xdoc.SelectSingleNode("NewDataSet/TABLE/TABNAME");

                if (nameNode == null)
                    nameNode = xdoc.SelectSingleNode("NewDataSet/TABLE/tabname");

                // InnerXml keeps markup as written, so a name held as "A&amp;B" in the XML stays
                // "A&amp;B" here rather than becoming "A&B". The same applies to every InnerXml
                // read in this class.
                if (nameNode != null)
                    Name = nameNode.InnerXml;

                // Renaming for a clone happens before the name is formatted, so the counter suffix
                // goes through the same formatting as the name.
                if (mode == DesignerOpenMode.Clone)
                {
                    RenameObjectsForClone();
                }
                // Formatting runs whether or not TABNAME was found. Without that element, the
                // previous Name is formatted again and, in Clone mode, also gets a counter suffix.
                Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);
                nameNode = null;
                nameNode = xdoc.SelectSingleNode("NewDataSet/TABLE/TABSCHEMA");
                if (nameNode == null)
                    nameNode = xdoc.SelectSingleNode("NewDataSet/TABLE/tabschema");

                if (nameNode != null)
                    SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(nameNode.InnerXml);

                nameNode = null;
                nameNode = xdoc.SelectSingleNode("NewDataSet/TABLE/TBSPACE");
                // An empty TBSPACE element is ignored, so the tablespace keeps its previous value
                // instead of becoming null.
                if (nameNode != null && nameNode.InnerText.Trim().Length != 0)
                    TableSpace = SQLIdentifierFormatter.FormatModelIdentifier(nameNode.InnerXml);

                nameNode = null;
                nameNode = xdoc.SelectSingleNode("NewDataSet/TABLE/TYPE");
                if (nameNode != null)
                    TableType = nameNode.InnerXml;

                nameNode = null;
                // The table comment is copied as read, without the CleanupSpecialChars pass that
                // column and check-constraint remarks get.
                nameNode = xdoc.SelectSingleNode("NewDataSet/TABLE/REMARKS");
                if (nameNode != null)
                    Comment = nameNode.InnerXml;

                // Columns are loaded before keys. This keeps the table's own column model filled
                // before the key sections are parsed.
                SetColumnsXml(xdoc, mode);

                string strPKeyXML = "";
                // Each section is passed on as its own OuterXml string, so each Set method parses
                // a new document whose root is that section element. That is why their XPaths
                // start at PRIMARYKEYS, UNIQUEKEYS and so on rather than at NewDataSet. When a
                // section is missing, its Set method is not called, so the clearing it would do
                // does not happen and the existing key or constraint list stays as it was.
                XmlNode temp = xdoc.SelectSingleNode("NewDataSet/TABLE/PRIMARYKEYS");
                if (temp != null)
                {
                    strPKeyXML = temp.OuterXml;
                    SetPKeysXml(strPKeyXML, mode);
                }

                temp = null;
                temp = xdoc.SelectSingleNode("NewDataSet/TABLE/UNIQUEKEYS");
                string strUKeyXML = "";
                if (temp != null)
                {
                    strUKeyXML = temp.OuterXml;
                    SetUKeysXml(strUKeyXML, mode);
                }

                temp = null;
                temp = xdoc.SelectSingleNode("NewDataSet/TABLE/FOREIGNKEYS");
                string strFKeyXML = "";
                if (temp != null)
                {
                    strFKeyXML = temp.OuterXml;
                    SetFKeysXml(strFKeyXML, mode);
                }

                temp = null;
                temp = xdoc.SelectSingleNode("NewDataSet/TABLE/CONSTRAINTS");
                string strConstraintsXML = "";
                if (temp != null)
                {
                    strConstraintsXML = temp.OuterXml;
                    SetCheckConstraintXml(strConstraintsXML, mode);
                }

                temp = null;

                temp = xdoc.SelectSingleNode("NewDataSet/TABLE/TRIGGERS");
                string strTriggersXML = "";
                if (temp != null)
                {
                    strTriggersXML = temp.OuterXml;
                    // A cast failure here, for example when Parent is not a DataConn, is caught
                    // below and aborts the whole load. Indexes and privileges that come later are
                    // then not loaded.
                    DataConn dNode = (DataConn)Parent;
                    SetTriggersXML(strTriggersXML, dNode, mode);
                }

                temp = null;
                temp = xdoc.SelectSingleNode("NewDataSet/TABLE/INDEXS");
                string strIndexXML = "";
                if (temp != null)
                {
                    strIndexXML = temp.OuterXml;
                    SetIndexXml(strIndexXML, mode);
                }

                temp = null;

                temp = xdoc.SelectSingleNode("NewDataSet/TABLE/PRIVILEGETABLES");
                string strPrivilegesXML = "";
                if (temp != null)
                {
                    strPrivilegesXML = temp.OuterXml;
                    SetPrivilegesSetXML(strPrivilegesXML, mode);
                }
            }
            catch (Exception exc)
            {
                // The section methods catch their own failures, so those failures do not reach
                // this handler. Failures that do reach it, such as malformed XML or a failed
                // Parent cast, stop the load. Everything assigned before that point stays
                // assigned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in SetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(422, 1, "Error in SetXML for Table");
                VsaiDB2Trace.FncData(422, 2, exc.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        private void GetIndexXML(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
                VsaiDB2Trace.FncEntry(421);

                if (this.ListOfIndexes == null || this.ListOfIndexes.Count == 0)
                    return;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table - Indexes");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(421, 1, "Error in GetXML for Table - Indexes");
                VsaiDB2Trace.FncData(421, 2, exc.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        /// <summary>
        /// This method sets the indexes from the xml
        /// </summary>
        /// <param name="xml">xml string.</param>
        /// <param name="mode">DesignerOpenMode.</param>
        public void SetIndexXml(string xml, DesignerOpenMode mode)
        {
            try
            {
                // In Clone mode indexes are not copied at all.
                if (mode == DesignerOpenMode.Clone)
                    return;
                if (xml.Trim().Length == 0)
                    return;
                if (xml == null || xml.Trim().Length == 0)
                    return;
                DataConn conn = (DataConn)this.Parent;

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);
                XmlNode newDataSetNode = xdoc.SelectSingleNode("NewDataSet");

                // Each INDEX element is one catalog row. A multi-column index repeats its name
                // across rows, and the outer loop builds the Index only from the first of those
                // rows.
                XmlNodeList indexList = xdoc.SelectNodes("INDEXS/INDEX");
                if (indexList == null)
                    return;
                IEnumerator ienum = indexList.GetEnumerator();

                Index index = null;
                XmlNode tempNode = null;
                string idxName = "";
                while (ienum.MoveNext())
                {
                    XmlNode iNode = ienum.Current as XmlNode;

                    // A row with neither INDEXTYPE nor indextype is skipped before an Index is
                    // created. Such a row neither contributes an index nor updates idxName.
                    XmlNode itNode = iNode.SelectSingleNode("INDEXTYPE");
                    if (itNode == null)
                        itNode = iNode.SelectSingleNode("indextype");
                    if (iNode == null || itNode == null)
                        continue;

                    // A new Index is built for each first row of a name. Only Open mode sets its
                    // ActionFlag to NONE; in other modes it keeps its initial flag.
                    index = new Index();
                    if (mode == DesignerOpenMode.Open)
                        index.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();

                    tempNode = null;
                    // The name is read raw here and formatted only further down, after the
                    // duplicate-row check. The check therefore compares unformatted catalog names
                    // between consecutive rows.
                    tempNode = iNode.SelectSingleNode("INDNAME");
                    if (tempNode == null)
                        tempNode = iNode.SelectSingleNode("indname");
                    if (tempNode != null)
                        index.Name = tempNode.InnerXml;
                    {
                        // Consecutive INDEX rows with the same name are column rows of one index.
                        // Only the first row creates an Index, and later rows are skipped here.
                        // Their columns are collected through the name-based XPath query below.
                        if (idxName == index.Name)
                            continue;
                        else
                            idxName = index.Name;
                    }

                    tempNode = null;
                    tempNode = iNode.SelectSingleNode("INDSCHEMA");
                    if (tempNode == null)
                        tempNode = iNode.SelectSingleNode("indschema");

                    if (tempNode != null)
                    {
                        // The index schema fills both Owner and SchemaName. TableSchemaName comes
                        // from this table's SchemaName, not from any element of the row.
                        index.Owner = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);
                        index.SchemaName = index.Owner;
                    }

                    tempNode = null;
                    tempNode = iNode.SelectSingleNode("TABNAME");
                    if (tempNode == null)
                        tempNode = iNode.SelectSingleNode("tabname");
                    if (tempNode != null)
                        index.TableName = tempNode.InnerXml;


                    // Formatting happens after the duplicate check but before the column XPath
                    // lookups below. Those lookups search INDNAME for the formatted name, with any
                    // double quotes removed.
                    index.Name = SQLIdentifierFormatter.FormatModelIdentifier(index.Name);
                    index.TableName = SQLIdentifierFormatter.FormatModelIdentifier(index.TableName);
                    index.TableSchemaName = this.SchemaName;

                    tempNode = null;
                    // PCTFREE and MINPCTUSED are read only in upper case and stored as text.
                    // MINPCTUSED is stored in the MINPCTREE property.
                    if (iNode.SelectSingleNode("PCTFREE") != null)
                        index.PCTFREE = iNode.SelectSingleNode("PCTFREE").InnerXml;

                    if (iNode.SelectSingleNode("MINPCTUSED") != null)
                        index.MINPCTREE = iNode.SelectSingleNode("MINPCTUSED").InnerXml;
                    string strReverseScan = null;
                    tempNode = null;
                    tempNode = iNode.SelectSingleNode("REVERSE_SCANS");
                    if (tempNode != null)
                    {
                        strReverseScan = tempNode.InnerXml;
                        // The REVERSE_SCANS flag is inverted: "N" sets AllowReverseScan to true,
                        // and "Y" sets it to false.
                        if (strReverseScan.Trim().ToUpperInvariant() == "N")
                        {
                            index.AllowReverseScan = true;
                        }
                        if (strReverseScan.Trim().ToUpperInvariant() == "Y")
                        {
                            index.AllowReverseScan = false;
                        }
                    }
                    XmlNode userDefinedIdxContent = iNode.SelectSingleNode("USER_DEFINED");
                    if (userDefinedIdxContent == null)
                        userDefinedIdxContent = iNode.SelectSingleNode("user_defined");
                    if (userDefinedIdxContent != null)
                    {
                        String sysGeneratedVal = userDefinedIdxContent.InnerXml;
                        // Only "1" marks an index as user defined. Any other value present marks
                        // it as system generated.
                        if (sysGeneratedVal == "1")//userdefined
                        {
                            index.SystemGenerated = false;
                        }
                        else//system generated
                        {
                            index.SystemGenerated = true;
                        }
                    }

                    String btsIndexVal;
                    try
                    {
                        // The bts and OpClass elements are read only in these spellings. Operator
                        // is set only when bts holds exactly "bts". Operator feeds the data-type
                        // guess further down for column rows that lack TYPENAME. The inner try
                        // block keeps a failure here from ending the index load.
                        tempNode = iNode.SelectSingleNode("bts");
                        if (tempNode != null)
                        {
                            btsIndexVal = tempNode.InnerXml;
                            if (btsIndexVal == "bts")
                            {
                                index.BTSIndex = true;
                                tempNode = iNode.SelectSingleNode("OpClass");
                                if (tempNode != null)
                                {
                                    index.Operator = tempNode.InnerXml;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    string idxType = null;
                    tempNode = null;
                    tempNode = iNode.SelectSingleNode("INDEXTYPE");
                    if (tempNode == null)
                        tempNode = iNode.SelectSingleNode("indextype");
                    if (tempNode != null)
                    {
                        // idxType holds the raw INDEXTYPE text until a branch below replaces it
                        // with "Relational Index" or "XML Index". The column handling further down
                        // tests IndexType against "XML INDEX" in upper case, and every other value
                        // takes the relational path.
                        idxType = tempNode.InnerXml;

                        if (idxType.Trim().ToUpperInvariant() == "REG")
                        {
                            idxType = "Relational Index";
                            index.IndexType = idxType;
                            index.Cluster = false;
                        }
                        // This is not an else-if chained to "REG", so a "REG" index still passes
                        // through the later branches. Those branches can change its type.
                        if (idxType.Trim() == "b")
                        {
                            idxType = "Relational Index";
                            index.IndexType = idxType;
                            index.Cluster = false;
                        }
                        else if (idxType.Trim().ToUpperInvariant() == "CLUS")
                        {
                            idxType = "Relational Index";
                            index.IndexType = idxType;
                            index.Cluster = true;
                        }
                        else if (idxType.Trim().ToUpperInvariant() == "XVIL")
                        {
                            idxType = "XML Index";
                            index.IndexType = idxType;
                        }
                        else if ((iNode.SelectSingleNode("PATTERN") != null)
                            && (iNode.SelectSingleNode("PATTERN").InnerXml.Length > 0))
                        {
                            // An INDEXTYPE value other than REG, b, CLUS or XVIL is classified by
                            // the row's other elements. For example, "XYZ" with a non-empty
                            // PATTERN becomes an XML index. "XYZ" with no PATTERN and TYPENAME
                            // "INTEGER" becomes a non-clustered relational index.
                            idxType = "XML Index";
                            index.IndexType = idxType;

                        }
                        else if ((iNode.SelectSingleNode("TYPENAME") != null)
                          && !iNode.SelectSingleNode("TYPENAME").InnerXml.ToUpperInvariant().Equals("XML"))
                        {
                            idxType = "Relational Index";
                            index.IndexType = idxType;
                            index.Cluster = false;

                        }
                        else if ((iNode.SelectSingleNode("typename") != null)
                          && !iNode.SelectSingleNode("typename").InnerXml.ToUpperInvariant().Equals("XML"))
                        {
                            idxType = "Relational Index";
                            index.IndexType = idxType;
                            index.Cluster = false;
                        }
                        else if (idxType == "" && iNode.SelectSingleNode("TYPENAME") != null
                           && iNode.SelectSingleNode("TYPENAME").InnerXml.ToUpperInvariant().Equals("XML"))
                        {
                            // This last branch matches only when INDEXTYPE is empty and TYPENAME
                            // is "XML". If no branch matches and IndexType is still null, the
                            // column handling below is skipped, and the index is added without a
                            // column list.
                            idxType = "XML Index";
                            index.IndexType = idxType;
                        }
                    }

                    // CLUSTERING, when present, overrides the Cluster value chosen from INDEXTYPE.
                    // A "CLUS" row with CLUSTERING "N" ends up not clustered. Any value other than
                    // "Y", compared without regard to case, counts as not clustered.
                    if (iNode.SelectSingleNode("CLUSTERING") != null)
                    {
                        if (iNode.SelectSingleNode("CLUSTERING").InnerXml.ToUpperInvariant() == "Y")
                            index.Cluster = true;
                        else
                            index.Cluster = false;
                    }

                    // PATTERN and DATATYPE are copied as text whenever they are present, including
                    // on relational indexes.
                    if (iNode.SelectSingleNode("PATTERN") != null)
                        index.XMLPattern = iNode.SelectSingleNode("PATTERN").InnerXml;

                    if (iNode.SelectSingleNode("DATATYPE") != null)
                        index.DataType = iNode.SelectSingleNode("DATATYPE").InnerXml;

                    string ddlProperty = null;
                    tempNode = null;
                    tempNode = iNode.SelectSingleNode("UNIQUERULE");
                    if (tempNode == null)
                        tempNode = iNode.SelectSingleNode("uniquerule");
                    if (tempNode != null)
                    {
                        ddlProperty = tempNode.InnerXml;

                        // Unique, primary ("P") and "0" rules all count as unique.
                        if (ddlProperty.Trim().ToUpperInvariant() == "U")
                        {
                            index.IsUnique = true;
                        }
                        else if (ddlProperty.Trim().ToUpperInvariant() == "P")
                        {
                            index.IsUnique = true;
                        }
                        else if (ddlProperty.Trim().ToUpperInvariant() == "0")
                        {
                            index.IsUnique = true;
                        }
                        else
                        {
                            // Any UNIQUERULE outside the three listed values, such as "D", makes
                            // the index non-unique. When the element is missing, IsUnique keeps
                            // its initial value.
                            index.IsUnique = false;
                        }
                    }

                    if (iNode.SelectSingleNode("REMARKS") != null)
                        index.Comment = iNode.SelectSingleNode("REMARKS").InnerXml;
                    string startQuote = "\"";
                    XmlNodeList indexNodes = null; ;
                    // Embedded double quotes are stripped so that the name can sit inside a
                    // double-quoted XPath literal.
                    if (index.Name.IndexOf("\"") >= 0)
                    {
                        indexNodes = xdoc.SelectNodes("INDEXS/INDEX[INDNAME=" + startQuote + index.Name.Replace("\"", "") + startQuote + "]");
                    }
                    else
                    {
                        indexNodes = xdoc.SelectNodes("INDEXS/INDEX[INDNAME=" + startQuote + index.Name + startQuote + "]");
                    }
                    // When the upper-case query finds no rows, a second query against the
                    // lower-case indname element is tried.
                    if (indexNodes == null || indexNodes.Count == 0)
                    {
                        indexNodes = xdoc.SelectNodes("INDEXS/INDEX[indname=" + index.Name + "]");
                    }
                    if (index.IndexType != null)
                    {
                        if (index.IndexType.ToUpperInvariant() == "XML INDEX")
                        {
                            // An XML index keeps a single column: the COLNAME of the first row
                            // that carries this index name. The other rows for that name are not
                            // read.
                            if (indexNodes.Count > 0 && indexNodes[0].SelectSingleNode("COLNAME") != null)
                                index.Column = indexNodes[0].SelectSingleNode("COLNAME").InnerXml;
                        }
                        else {
                            IEnumerator idxienum = indexNodes.GetEnumerator();
                            // The column grid has three string columns with localized headers, in
                            // the order name, data type, order. objArray below fills the same
                            // three positions.
                            System.Data.DataTable colsTable = new System.Data.DataTable();
                            colsTable.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("COL_SEL_WGT_NAME"), typeof(string));
                            colsTable.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("COL_SEL_WGT_DATATYPE"), typeof(string));
                            colsTable.Columns.Add(IBM.Data.Tools.Utilities.Common.CNLS.loadString("COL_SEL_WGT_ORDER"), typeof(string));

                            // ColumnsList is assigned before any row is added, so the index holds
                            // every row the loop below adds, up to any failure.
                            index.ColumnsList = colsTable;
                            // The column rows are sorted by COLSEQ so the columns appear in key
                            // order. A duplicate COLSEQ makes Add throw, and that aborts the whole
                            // index load.
                            SortedList<int, XmlNode> seqNodes = new SortedList<int, XmlNode>();
                            while (idxienum.MoveNext())
                            {
                                XmlNode innerIdxNode = idxienum.Current as XmlNode;
                                XmlNode seqNode = innerIdxNode.SelectSingleNode("COLSEQ");
                                if (seqNode == null)
                                    seqNode = innerIdxNode.SelectSingleNode("colseq");
                                if (seqNode != null)
                                {
                                    seqNodes.Add(Int32.Parse(seqNode.InnerText), innerIdxNode);
                                }
                            }
                            seqNodes.GetEnumerator();
                            foreach (KeyValuePair<int, XmlNode> kvp in seqNodes)
                            {
                                // A position left unset leaves that cell empty. This happens for
                                // the order when COLORDER is neither "A" nor "D", and for the data
                                // type when there is no TYPENAME and Operator matches none of the
                                // patterns.
                                object[] objArray = new object[3];
                                XmlNode innerIdxNode = kvp.Value;
                                XmlNode seqNode = innerIdxNode.SelectSingleNode("COLSEQ");
                                if (seqNode == null)
                                    seqNode = innerIdxNode.SelectSingleNode("colseq");
                                if (innerIdxNode != null)
                                {
                                    XmlNode tmpNode = innerIdxNode.SelectSingleNode("COLNAME");
                                    if (tmpNode == null)
                                        tmpNode = innerIdxNode.SelectSingleNode("colname");
                                    if (tmpNode != null)
                                        objArray[0] = SQLIdentifierFormatter.FormatModelIdentifier(tmpNode.InnerXml);
                                    tempNode = null;

                                    string ownerVal = null;
                                    // COLORDER is trimmed and upper-cased before the test, so "a"
                                    // and " A" both give "Asc".
                                    tempNode = innerIdxNode.SelectSingleNode("COLORDER");
                                    if (tempNode == null)
                                        tempNode = innerIdxNode.SelectSingleNode("colorder");
                                    if (tempNode != null)
                                    {
                                        ownerVal = tempNode.InnerXml;

                                        if (ownerVal.Trim().ToUpperInvariant() == "A")
                                        {
                                            objArray[2] = "Asc";
                                        }
                                        if (ownerVal.Trim().ToUpperInvariant() == "D")
                                        {
                                            objArray[2] = "Desc";
                                        }
                                    }
                                    // A row-level TYPENAME takes priority, and the operator-class
                                    // guess is used only when no TYPENAME element exists in either
                                    // spelling.
                                    XmlNode TypeNameNode = innerIdxNode.SelectSingleNode("TYPENAME");
                                    if (TypeNameNode == null)
                                        TypeNameNode = innerIdxNode.SelectSingleNode("typename");
                                    if (TypeNameNode != null)
                                    {
                                        objArray[1] = TypeNameNode.InnerXml;
                                    }
                                    else
                                    {
                                        // With no TYPENAME, the data type is inferred from the
                                        // operator class name. Later matches override earlier
                                        // ones. For example, "_NVARCHAR_" also contains
                                        // "_VARCHAR_", so the last matching pattern wins.
                                        if (index.Operator.ToUpperInvariant().IndexOf("_VARCHAR_") >= 0)
                                        {
                                            objArray[1] = "VARCHAR";
                                        }
                                        if (index.Operator.ToUpperInvariant().IndexOf("_CHAR_") >= 0)
                                        {
                                            objArray[1] = "CHAR";
                                        }
                                        if (index.Operator.ToUpperInvariant().IndexOf("_BLOB_") >= 0)
                                        {
                                            objArray[1] = "BLOB";
                                        }
                                        if (index.Operator.ToUpperInvariant().IndexOf("_CLOB_") >= 0)
                                        {
                                            objArray[1] = "CLOB";
                                        }
                                        if (index.Operator.ToUpperInvariant().IndexOf("_NCHAR_") >= 0)
                                        {
                                            objArray[1] = "NCHAR";
                                        }
                                        if (index.Operator.ToUpperInvariant().IndexOf("_NVARCHAR_") >= 0)
                                        {
                                            objArray[1] = "NVARCHAR";
                                        }
                                        if (index.Operator.ToUpperInvariant().IndexOf("_LVARCHAR_") >= 0)
                                        {
                                            objArray[1] = "LVARCHAR";
                                        }
                                    }
                                    
                                    // Column names must be unique. A duplicate row is rejected,
                                    // and that exception is swallowed below.
                                    colsTable.Columns[0].Unique = true;
                                    try
                                    {
                                        colsTable.Rows.Add(objArray);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    // Unlike the key loaders, this method does not clear IndexList or
                    // ListOfIndexes. Loading the same index XML a second time keeps the first
                    // objects, and the new ones with matching names are dropped by the check
                    // below.
                    if (this.ListOfIndexes == null)
                    {
                        this.ListOfIndexes = new List<IIndex>();
                    }
                    // IndexList and ListOfIndexes are kept in step. An index is added to both only
                    // if its name is not already present.
                    if (index.Name != null && !IndexList.ContainsKey(index.Name))
                    {
                        IndexList.Add(index.Name, index);
                        ListOfIndexes.Add(index);
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure here ends the whole index load. Indexes added before the failure
                // stay in both lists.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in setting xml for Indexes");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(420, 1, "Error in setting xml for Indexes");
                VsaiDB2Trace.FncData(420, 2, exc.StackTrace);
            }
        }
        #endregion

        #region Column Management

        /// <summary>
        /// This method gets the Columns XML
        /// </summary>
        /// <param name="xdoc">xml document</param>
        /// <param name="tableNode">xml table node</param>
        private void GetColumnsXml(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
                VsaiDB2Trace.FncEntry(423);

                // Returns before any element is created, so a table without columns produces no
                // COLUMNS element at all.
                if (ListOfColumns == null || ListOfColumns.Count == 0)
                    return;

                IEnumerator ienum = ListOfColumns.Keys.GetEnumerator();

                XmlNode colNode = null;
                colNode = createAndAppendNode(xdoc, "COLUMNS", tableNode);
                if (colNode != null)
                {
                    while (ienum.MoveNext())
                    {
                        XmlNode column = null;
                        column = createAndAppendNode(xdoc, "COLUMN", colNode);
                        // The COLUMN element is appended before the cast is checked. An entry that
                        // is not a TableColumn therefore still leaves an empty COLUMN element in
                        // the output.
                        TableColumn tc = ListOfColumns[ienum.Current] as TableColumn;

                        if (tc != null && column != null)
                        {
                            XmlNode val = null;
                            val = createAndAppendNode(xdoc, "COLNAME", column);
                            if (val != null)
                                val.InnerText = tc.Name;

                            val = null;
                            val = createAndAppendNode(xdoc, "TYPESCHEMA", column);
                            if (val != null)
                                val.InnerText = tc.DataTypeSchema;

                            val = null;
                            val = createAndAppendNode(xdoc, "TYPENAME", column);
                            if (val != null)
                                val.InnerText = tc.DataType;

                            val = null;
                            val = createAndAppendNode(xdoc, "LENGTH", column);
                            if (val != null)
                                val.InnerText = tc.Length.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "SCALE", column);
                            if (val != null)
                                val.InnerText = tc.Scale.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "NULLS", column);
                            // Booleans are written with ToString, which gives "True" or "False".
                            // SetColumnsXml reads NULLS through GetBoolValue, which accepts only
                            // "Y" as true.
                            if (val != null)
                                val.InnerText = tc.AllowNulls.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "COLNO", column);
                            // COLNO is the ListOfColumns key, not the column's ColNo property.
                            // After SetColumnsXml, the first column is written with COLNO 0
                            // whatever number the catalog gave it.
                            if (val != null)
                                val.InnerText = ienum.Current.ToString();

                            val = null;
                            // ISIDENTITY, COMMENT, DEFAULTVALUE, FORMULA, IDENTITYINCREMENT,
                            // IDENTITYSEED and NUMROWSTOPERSIST are written under names that
                            // SetColumnsXml does not read. That method looks for IDENTITY,
                            // REMARKS, DEFAULT, TEXT, INCREMENT, START and CACHE instead.
                            val = createAndAppendNode(xdoc, "ISIDENTITY", column);
                            if (val != null)
                                val.InnerText = tc.IsIdentity.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "COMMENT", column);
                            if (val != null)
                                val.InnerText = tc.Comment;

                            val = null;
                            val = createAndAppendNode(xdoc, "DEFAULTVALUE", column);
                            if (val != null)
                                val.InnerText = tc.DefaultValue;

                            val = null;
                            val = createAndAppendNode(xdoc, "FORMULA", column);
                            if (val != null)
                                val.InnerText = tc.Formula;

                            val = null;
                            val = createAndAppendNode(xdoc, "IDENTITYINCREMENT", column);
                            if (val != null)
                                val.InnerText = tc.IdentityIncrement.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "IDENTITYSEED", column);
                            if (val != null)
                                val.InnerText = tc.IdentitySeed.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "ISBINARYDATA", column);
                            if (val != null)
                                val.InnerText = tc.IsBinaryData.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "ISPERSISTED", column);
                            if (val != null)
                                val.InnerText = tc.IsPersisted.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "NUMROWSTOPERSIST", column);
                            if (val != null)
                                val.InnerText = tc.NumRowsToPersist.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "PRECISION", column);
                            if (val != null)
                                val.InnerText = tc.Precision.ToString();

                            val = null;
                            val = createAndAppendNode(xdoc, "UNITS", column);
                            // Units is the only property whose text is assigned conditionally, so
                            // its element stays empty when Units is null.
                            if (val != null && tc.Units != null)
                                val.InnerText = tc.Units;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table Columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(423, 1, "Error in GetXML for Table Columns");
                VsaiDB2Trace.FncData(423, 2, exc.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        /// <summary>
        /// This method sets the columns xml
        /// </summary>
        /// <param name="xPathDoc"> xml document.</param>
        /// <param name="mode">DesignerOpenMode</param>
        public void SetColumnsXml(XmlDocument xPathDoc, DesignerOpenMode mode)
        {
            try
            {
                // Unlike the other Set methods, this one receives the already parsed table
                // document and uses an absolute path that starts at NewDataSet.
                XmlNodeList nodeList = xPathDoc.SelectNodes("NewDataSet/TABLE/COLUMNS/COLUMN");
                if (nodeList == null)
                    return;
                IEnumerator ienum = nodeList.GetEnumerator();
                DataConn dNode = (DataConn)Parent;
                // Without a DataConn parent that has a connection, no columns are loaded and
                // informixSupported is left unchanged. SetTableXML then goes on with the key
                // sections anyway.
                if (dNode == null || dNode.VsConnInst == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "vsConn is null");
                    VsaiDB2Trace.FncData(419, 1, "vsConn is null");
                    return;
                }
                Provider.Common.VSTable tableProvider = null;
                if (dNode != null && dNode.VsConnInst != null)
                {
                    tableProvider = dNode.VsConnInst.TablesFolderProvider;
                }

                // Running 0-based position, used as the ListOfColumns key. It advances only for
                // non-null nodes. This method does not clear ListOfColumns, so keys start again at
                // 0 on every call.
                int i = 0;

                XmlNode tempNode = null;
                while (ienum.MoveNext())
                {
                    XmlNode node = ienum.Current as XmlNode;
                    if (node != null)
                    {
                        TableColumn column = new TableColumn(dNode.VsConnInst);
                        // informixSupported is set here and later read by SetFKeysXml and
                        // SetPrivilegesSetXML. That is why SetColumnsXml must run before them in
                        // SetTableXML.
                        this.informixSupported = dNode.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.SUPPORTS_INFORMIX);

                        // Only Open mode sets ActionFlag NONE. In Clone mode the column keeps its
                        // initial flag.
                        if (mode == DesignerOpenMode.Open)
                            column.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();

                        tempNode = null;
                        tempNode = node.SelectSingleNode("COLNAME");
                        if (tempNode != null)
                            column.Name = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                        tempNode = null;
                        tempNode = node.SelectSingleNode("TYPESCHEMA");
                        if (tempNode != null)
                            column.DataTypeSchema = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                        tempNode = null;
                        tempNode = node.SelectSingleNode("TYPENAME");
                        string dataTypeXml = "";
                        if (tempNode != null)
                            dataTypeXml = tempNode.InnerXml.Trim();
                        // Catalog abbreviations are mapped to full type names before the
                        // supported-type test. "VARBIN" in any case becomes SQL_TYPE_VARBINARY,
                        // and "VARG" becomes SQL_TYPE_VARGRAPHIC.
                        if (string.Compare(dataTypeXml, "VARBIN", true) == 0)
                        {
                            dataTypeXml = VSDataType.SQL_TYPE_VARBINARY;
                        }
                        if (string.Compare(dataTypeXml.TrimEnd().ToUpperInvariant(), "VARG", true) == 0)
                        {
                            dataTypeXml = VSDataType.SQL_TYPE_VARGRAPHIC;
                        }

                        // For a DISTINCT type, the real type comes from UDSCHEMA and UDTYPE.
                        // UDSCHEMA overrides the TYPESCHEMA value set just above.
                        if (string.Compare(dataTypeXml.Trim().ToUpperInvariant(), "DISTINCT", true) == 0)
                        {
                            tempNode = null;
                            tempNode = node.SelectSingleNode("UDSCHEMA");
                            if (tempNode != null)
                                column.DataTypeSchema = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                            tempNode = null;
                            tempNode = node.SelectSingleNode("UDTYPE");
                            if (tempNode != null)
                                column.DataType = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);
                        }
                        else
                        {
                            // A type is kept as read when the connection lists it exactly
                            // (List.Contains is case-sensitive), or when it matches one of the
                            // three constants without regard to case. Otherwise the names below
                            // are translated: "TIMESTMP" becomes "TIMESTAMP" and "TIMESTZ" becomes
                            // SQL_TYPE_TIMESTAMP_WITH_TIMEZONE. Any other unlisted name is stored
                            // as read.
                            List<string> dataTypes = dNode.VsConnInst.GetSupportedDataTypes();
                            if ((dataTypes.Contains(dataTypeXml.Trim())) ||
                                (string.Compare(dataTypeXml, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0) ||
                                (string.Compare(dataTypeXml, VSDataType.SQL_TYPE_CHARACTER, true) == 0) ||
                                (string.Compare(dataTypeXml, VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) == 0))
                            {
                                column.DataType = dataTypeXml;
                            }
                            else
                            {
                                if (dataTypeXml == "TIMESTZ")
                                {
                                    column.DataType = VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE;
                                }
                                else
                                {
                                    if (dataTypeXml.Trim().Equals("TIMESTMP"))
                                    {
                                        dataTypeXml = "TIMESTAMP";
                                    }
                                    column.DataType = dataTypeXml;
                                }
                            }
                        }

                        //Fixed issue 95101
                        bool processLength = false;
                        // LOB lengths are read from LENGTH2 when it is present and non-empty. In
                        // that case the plain LENGTH element is skipped.
                        if (column.DataType.Trim().Equals(VSDataType.SQL_TYPE_BLOB) || 
                            column.DataType.Trim().Equals(VSDataType.SQL_TYPE_CLOB) || 
                            column.DataType.Trim().Equals(VSDataType.SQL_TYPE_DBCLOB))
                        {
                            tempNode = null;
                            tempNode = node.SelectSingleNode("LENGTH2");
                            if (tempNode != null && (tempNode.InnerXml.Length != 0))
                            {
                                int len = Convert.ToInt32(tempNode.InnerXml);
                                column.Length = len;
                                processLength = true;
                            }
                        }
                        if (!processLength)
                        {
                            tempNode = null;
                            tempNode = node.SelectSingleNode("LENGTH");
                            if (tempNode != null && (tempNode.InnerXml.Length != 0))
                            {
                                // Map the catalog statics bytes for DECFLOAT(32 or 8) into portable declared length.
                                // Map the catalog statics bytes for DECFLOAT(64 or 16) into portable declared length.
                                if (node.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant() == VSDataType.SQL_TYPE_DECFLOAT)
                                {
                                    int len = Convert.ToInt32(tempNode.InnerXml);
                                    switch (len)
                                    {
                                        // The catalog stores DECFLOAT size in bytes. Byte counts
                                        // of 8 and 16 map to declared precisions of 16 and 34. Any
                                        // other byte count leaves Length unchanged.
                                        case 8:  column.Length = 16; break;
                                        case 16: column.Length = 34; break;
                                    }
                                }
                                else
                                {
                                    // Lengths of types other than DECFLOAT are stored as read. A
                                    // non-numeric LENGTH makes Convert.ToInt32 throw, and that
                                    // ends the whole column load.
                                    column.Length = Convert.ToInt32(tempNode.InnerXml);
                                }
                            }
                        }

                        tempNode = null;
                        tempNode = node.SelectSingleNode("TYPESTRINGUNITS");
                        if (tempNode != null && (tempNode.InnerXml.Length != 0))
                        {
                            // Only the exact text "CODEUNITS32" is stored in TypeStringUnits. Any
                            // other value leaves the property at its initial value.
                            if (tempNode.InnerXml.Equals("CODEUNITS32"))
                            {
                                column.TypeStringUnits = tempNode.InnerXml;
                            }
                        }

                        tempNode = null;
                        // SCALE is read before PRECISION because the TIMESTAMP handling below
                        // moves a positive scale into Precision when PRECISION is missing.
                        tempNode = node.SelectSingleNode("SCALE");
                        if (tempNode != null && (tempNode.InnerXml.Length != 0))
                            column.Scale = Convert.ToInt32(tempNode.InnerXml);

                        tempNode = null;
                        // NULLS "Y" gives true, and "N" or any other text gives false.
                        tempNode = node.SelectSingleNode("NULLS");
                        if (tempNode != null)
                            column.AllowNulls = GetBoolValue(tempNode.InnerXml);

                        tempNode = null;
                        // ColNo keeps the catalog number while the list key stays the load
                        // position, so the two differ whenever the catalog numbering does not
                        // start at 0. For example, a first row with COLNO 1 is stored under key 0
                        // with ColNo 1.
                        tempNode = node.SelectSingleNode("COLNO");
                        if (tempNode != null && (tempNode.InnerXml.Length != 0))
                            column.ColNo = Convert.ToInt32(tempNode.InnerXml);

                        tempNode = null;
                        tempNode = node.SelectSingleNode("IDENTITY");
                        if (tempNode != null && tableProvider != null)
                            column.IsIdentity = tableProvider.GetIdentityValue(tempNode.InnerXml);

                        tempNode = null;
                        // Blank remarks are ignored, so Comment keeps its earlier value.
                        tempNode = node.SelectSingleNode("REMARKS");
                        if (tempNode != null && (tempNode.InnerXml.Trim().Length != 0))
                        {
                            string strComment = tempNode.InnerXml;
                            UIUtilities.CleanupSpecialChars(ref strComment);
                            column.Comment = strComment;
                        }

                        tempNode = null;
                        // DEFAULT is copied as raw InnerXml. The GENERATED handling below may
                        // quote it or, when it is empty, replace it.
                        tempNode = node.SelectSingleNode("DEFAULT");
                        if (tempNode != null)
                            column.DefaultValue = tempNode.InnerXml;

                        //LUW fix                                            

                        string generated = "";
                        tempNode = null;
                        tempNode = node.SelectSingleNode("GENERATED");
                        if (tempNode != null)
                        {
                            generated = tempNode.InnerXml;
                        }

                        //now the default should be surrounded in quotes, suppose its not, we have to add quotes by ourselves.
                        if ((string.Compare(generated, "1", true) == 0) && column.DefaultValue != null && column.DefaultValue.Length != 0)
                        {
                            column.DefaultValue = SQLIdentifierFormatter.FormatModelIdentifierWithSingleQuote(column.DefaultValue);
                        }

                        // GENERATED "S" and "U" supply a special-register default only when the
                        // catalog gave no default of its own.
                        if (column.DefaultValue == null || column.DefaultValue.Length == 0)
                        {
                            if (string.Compare(generated, "S", true) == 0)
                            {
                                column.DefaultValue = "CURRENT SQLID";
                            }
                            if (string.Compare(generated, "U", true) == 0)
                            {
                                column.DefaultValue = "USER";
                            }
                        }

                        //END LUW fix   


                        tempNode = null;
                        tempNode = node.SelectSingleNode("TEXT");
                        if (tempNode != null)
                        {
                            string strFormula = tempNode.InnerXml;
                            // An "AS (expr)" wrapper is reduced to just expr. For example, "AS
                            // (A+B)" becomes "A+B".
                            if (strFormula.StartsWith("AS (") && strFormula.EndsWith(")"))
                            {
                                strFormula = strFormula.Remove(0, 4);
                                strFormula = strFormula.Substring(0, strFormula.Length - 1);
                            }
                            UIUtilities.CleanupSpecialChars(ref strFormula);
                            column.Formula = strFormula;
                        }

                        tempNode = null;
                        tempNode = node.SelectSingleNode("INCREMENT");
                        if (tempNode != null && tempNode.InnerXml.Length != 0)
                            column.IdentityIncrement = Convert.ToInt32(tempNode.InnerXml);

                        tempNode = null;
                        tempNode = node.SelectSingleNode("START");
                        if (tempNode != null && tempNode.InnerXml.Length != 0)
                            column.IdentitySeed = Convert.ToInt32(tempNode.InnerXml);

                        tempNode = null;
                        tempNode = node.SelectSingleNode("ISBINARYDATA");
                        if (tempNode != null)
                        {
                            // IsBinaryData is decided only when the ISBINARYDATA element exists.
                            // Without that element, even a BINARY column keeps the initial value.
                            column.IsBinaryData = GetIsBinaryData(column.DataType, tempNode.InnerXml);

                            /* For z/OS v8, Catalog Columns Has Some Unexpected Data-Types For The Binary Columns
                             * Hence Adding More Checks For Binary Data-Type.*/

                            if (!column.IsBinaryData && 
                                node.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant() == VSDataType.SQL_TYPE_BINARY)
                            {
                                column.IsBinaryData = true;
                            }
                        }

                        tempNode = null;
                        // CACHE sets NumRowsToPersist, which the persisted test below needs. That
                        // is why the test comes after this read.
                        tempNode = node.SelectSingleNode("CACHE");
                        if (tempNode != null && tempNode.InnerXml.Length != 0)
                            column.NumRowsToPersist = Convert.ToInt32(tempNode.InnerXml);

                        // Persisted means an identity column whose cache size is greater than 0.
                        // Every other column is stored as not persisted.
                        if (column.IsIdentity && column.NumRowsToPersist > 0)
                            column.IsPersisted = true;
                        else
                            column.IsPersisted = false;

                        tempNode = null;
                        bool processPrecision = false;

                        // A non-empty PRECISION takes priority. The TIMESTAMP scale mapping and
                        // the Length fallback below run only when it is missing. Example: TIMESTMP
                        // with no PRECISION and SCALE 6 ends with Precision 6 and Scale 0.
                        tempNode = node.SelectSingleNode("PRECISION");
                        if (tempNode != null && (tempNode.InnerXml.Length != 0))
                        {
                            column.Precision = Convert.ToInt32(tempNode.InnerXml);
                            processPrecision = true;
                        }
                        else
                        {
                            //z/OS fix (Issue 87909). For TIMESTMP type columns z/OS uses scale instead of Precision
                            try
                            {
                                //Special processing for z/OS dervied variables of each Timestamp type
                                if (node.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant() == "TIMESTAMP" ||
                                    node.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant() == "TIMESTMP")
                                {
                                    // For TIMESTAMP and TIMESTMP columns with no PRECISION, a
                                    // positive SCALE is treated as the fractional precision and
                                    // SCALE is reset to 0.
                                    if (column.Scale > 0)
                                    {
                                        column.Precision = column.Scale;
                                        processPrecision = true;
                                        column.Scale = 0;
                                    }
                                }
                                else if (node.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant() == VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE ||
                                         node.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant() == "TIMESTAMPWITHTIMEZONE" ||
                                         node.SelectSingleNode("TYPENAME").InnerText.ToString().ToUpperInvariant() == "TIMESTZ")
                                {
                                    // The timezone variants follow the same rule. The surrounding
                                    // try block keeps a missing TYPENAME element from ending the
                                    // load.
                                    if (column.Scale > 0)
                                    {
                                        column.Precision = column.Scale;
                                        processPrecision = true;
                                        column.Scale = 0;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        tempNode = null;
                        tempNode = node.SelectSingleNode("UNITS");
                        if (tempNode != null)
                            column.Units = tempNode.InnerXml;

                        //Sometimes on UDB, for certain data types precision comes as 0. So setting precision to =Length.
                        if (!processPrecision)
                        {
                            // Added DataTypes.SQL_TYPE_DECFLOAT Condition
                            if (column.DataType.Equals(VSDataType.SQL_TYPE_DECIMAL)
                                || column.DataType.Equals(VSDataType.SQL_TYPE_FLOAT)
                                || column.DataType.Equals(VSDataType.SQL_TYPE_NUMERIC)
                                || column.DataType.Equals(VSDataType.SQL_TYPE_DECFLOAT))
                            {
                                // Example: DECIMAL with LENGTH 10 and no PRECISION gets Precision
                                // 10. When TYPENAME matches SQL_TYPE_DECFLOAT and the column keeps
                                // that type, LENGTH 16 has already become Length 34 above, so
                                // Precision is 34.
                                column.Precision = column.Length;
                            }
                        }
                        // Platform post-processing runs last, after Length and DefaultValue are
                        // set, because it reinterprets both of them.
                        if (informixSupported)
                        {
                            processInformixValues(ref column);
                        }
                        // Column keys are 0-based and follow catalog order. GetColumnsXml writes
                        // these keys back out as COLNO.
                        ListOfColumns.Add(i++, column);
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure ends the column load. Columns already added stay in ListOfColumns, and
                // SetTableXML goes on with the keys.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in setting xml for Columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(419, 2, "Error in setting xml for Columns");
                VsaiDB2Trace.FncData(419, 3, exc.Message);
            }
        }

        /// <summary>
        /// This method checks the database platform and versions and processes the properties according
        /// to the type supported. It changes lengths and modifies the TIME types.
        /// </summary>
        /// <param name="tc">column in which processing is to be done.</param>
        private void processInformixValues(ref TableColumn tc)
        {
            // Only DATETIME and INTERVAL columns get a TimeQualifier. Their Length is read for the
            // qualifier but left unchanged.
            if (tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_DATETIME)
                || tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_INTERVAL))
            {
                string tqResult = "";
                int val = System.Convert.ToInt32(tc.Length);
                // The stored length packs two qualifiers: bits 4 to 7 give the first field and
                // bits 0 to 3 the last. For example, 0x4A gives 4 (DAY) and 10 (SECOND), so "DAY
                // TO SECOND".
                int beginQual = (val >> 4) & 0x000F;
                int endQual = val & 0x000F;
                string strBegQual = "";
                string strEndQual = "";

                switch (beginQual)
                {
                    case 0x00: //Year
                        strBegQual = "YEAR";
                        break;
                    case 0x02: //Month
                        strBegQual = "MONTH";
                        break;
                    case 0x04: //Day
                        strBegQual = "DAY";
                        break;
                    case 0x06: //Hour
                        strBegQual = "HOUR";
                        break;
                    case 0x08: //Minute
                        strBegQual = "MINUTE";
                        break;
                    case 0x0A: //Second
                        strBegQual = "SECOND";
                        break;
                }

                // The end code has more cases than the begin code. 0x0B to 0x0F give FRACTION(1)
                // to FRACTION(5), which only the end qualifier can take.
                switch (endQual)
                {
                    case 0x00: //Year
                        strEndQual = "YEAR";
                        break;
                    case 0x02: //Month
                        strEndQual = "MONTH";
                        break;
                    case 0x04: //Day
                        strEndQual = "DAY";
                        break;
                    case 0x06: //Hour
                        strEndQual = "HOUR";
                        break;
                    case 0x08: //Minute
                        strEndQual = "MINUTE";
                        break;
                    case 0x0A: //Second
                        strEndQual = "SECOND";
                        break;
                    case 0x0B: //Fraction(1)
                        strEndQual = "FRACTION(1)";
                        break;
                    case 0x0C: //Fraction(2)
                        strEndQual = "FRACTION(2)";
                        break;
                    case 0x0D: //Fraction(3)
                        strEndQual = "FRACTION(3)";
                        break;                        
                    case 0x0E: //Fraction(4)
   
                        strEndQual = "FRACTION(4)";
                        break;
                    case 0x0F: //Fraction(5)
                        strEndQual = "FRACTION(5)";
                        break;
                }

                // Only strBegQual is tested, so an end code outside the switch still yields "X TO
                // " with an empty end. A begin code outside the switch leaves the qualifier empty.
                if ((strBegQual != null) && (strBegQual.Trim().Length != 0) &&
                    (strBegQual != null) && (strBegQual.Trim().Length != 0))
                {
                    tqResult = strBegQual + " TO " + strEndQual;
                }

                // TimeQualifier is assigned in every DATETIME or INTERVAL case, so an unmatched
                // begin code clears it to "". Another example: 0x2D gives begin 2 and end 0x0D, so
                // the result is "MONTH TO FRACTION(3)".
                tc.TimeQualifier = tqResult;
            }
            
            if (tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_NVARCHAR))
            {
                int val = System.Convert.ToInt32(tc.Length);

                // A negative length is read as a signed 16-bit value and moved back into 0..65535
                // before it is split.
                if (val < 0)
                    val += 65536;

                // The high byte becomes Reserve and the low byte becomes Length. For example,
                // 0x0A14 (2580) gives Reserve 10 and Length 20.
                int first = (val / 256);
                int second = val - ((val / 256) * 256);

                tc.Reserve = first;
                tc.Length = second;
            }

            // The default rewrite below applies to every column type under SUPPORTS_INFORMIX,
            // after the length handling above.
            if (tc.DefaultValue != null)
            {
                string strVal = tc.DefaultValue.Trim();

                // For types other than character and boolean types, everything up to the first
                // space is dropped. For example, "1 42" becomes "42". A value with no space is
                // kept whole.
                if ((!tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_CHAR))
                    && (!tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_NCHAR))
                    && (!tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_NVARCHAR))
                    && (!tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_VARCHAR)) 
                    && (!tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_BOOLEAN)) 
                    && !tc.DataType.Trim().Equals(VSDataType.SQL_TYPE_LVARCHAR))
                {
                    // substring until the start of the string value - either the length for CHAR or NCHAR or NVARCHAR or VARCHAR
                    // or the first quote which is the start of the string value
                    int valIdx = strVal.IndexOf(" "); 
                    if (valIdx != -1)
                    {
                        strVal = strVal.Substring(valIdx).Trim();
                    }
                    // else String-functions or simple data types that are not string.
                }
                else
                {
                    // Character defaults are wrapped in single quotes, except for the listed SQL
                    // keywords, which must stay bare.
                    if (strVal != "CURRENT" && strVal != "NULL" && strVal != "DBSERVERNAME" && strVal != "TODAY" && strVal != "USER")
                    {
                        // Example: "abc" becomes "'abc'", while "TODAY" stays bare. The keyword
                        // test is case-sensitive, so "today" is quoted.
                        strVal = "'" + strVal + "'";
                    }
                }
                // The trimmed result always replaces DefaultValue, so " 5 " on a numeric column is
                // stored as "5".
                tc.DefaultValue = strVal;
            }
        }

        #endregion

        #region Keys Management
        #region Primary Key

        /// <summary>
        /// Writes at most one PRIMARYKEY element. It has TYPE "P", this table's own name and
        /// schema, and one COLUMN per key column whose COLSEQ is that column's list key. Unlike
        /// unique and foreign keys, the primary key is written whatever its ActionFlag.
        /// </summary>
        private void GetPKeysXml(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);

                if (Primary_Key == null || Primary_Key.ListOfColumns == null || Primary_Key.ListOfColumns.Count == 0)
                    return;
                					
				XmlNode primaryKeysNode = null;
                primaryKeysNode = createAndAppendNode(xdoc, "PRIMARYKEYS", tableNode);
                if (primaryKeysNode != null)
                {
                    XmlNode Primarykeynode = createAndAppendNode(xdoc, "PRIMARYKEY", primaryKeysNode);
                    if (Primarykeynode == null)
                        return;

                    XmlNode node = null;

                    node = createAndAppendNode(xdoc, "CONSTNAME", Primarykeynode);
                    if (node != null)
                        node.InnerText = Primary_Key.Name;

                    node = null;
                    node = createAndAppendNode(xdoc, "DEFINER", Primarykeynode);
                    if (node != null)
                        node.InnerText = Primary_Key.SchemaName;

                    node = null;
                    node = createAndAppendNode(xdoc, "TABNAME", Primarykeynode);
                    if (node != null)
                        node.InnerText = this.Name;

                    node = null;
                    node = createAndAppendNode(xdoc, "TABSCHEMA", Primarykeynode);
                    if (node != null)
                        node.InnerText = this.SchemaName;

                    node = null;
                    node = createAndAppendNode(xdoc, "TYPE", Primarykeynode);
                    if (node != null)
                        node.InnerText = "P";

                    XmlNode colNode = createAndAppendNode(xdoc, "COLUMNS", Primarykeynode);
                    if (colNode == null)
                        return;

                    IEnumerator ienum = Primary_Key.ListOfColumns.Keys.GetEnumerator();
                    while (ienum.MoveNext())
                    {
                        XmlNode column = createAndAppendNode(xdoc, "COLUMN", colNode);
                        TableColumn tc = Primary_Key.ListOfColumns[ienum.Current] as TableColumn;

                        if (tc != null && column != null)
                        {
                            node = null;
                            node = createAndAppendNode(xdoc, "TYPENAME", column);
                            if (node != null)
                                node.InnerText = tc.DataType;

                            node = null;
                            node = createAndAppendNode(xdoc, "COLNAME", column);
                            if (node != null)
                                node.InnerText = tc.Name;

                            node = null;
                            node = createAndAppendNode(xdoc, "COLSEQ", column);
                            if (node != null)
                                node.InnerText = ienum.Current.ToString();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table Primary Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(418, 1, "Error in GetXML for Table Primary Keys");
                VsaiDB2Trace.FncData(418, 2, exc.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        /// <summary>
        /// This method sets the primary key from the xml
        /// </summary>
        /// <param name="xml"> xml document.</param>
        /// <param name="mode">DesignerOpenMode</param>
        public void SetPKeysXml(string xml, DesignerOpenMode mode)
        {
            try
            {
                // For Informix the column sequence is taken from this running counter.
                int i = 1;
                if (xml == null || xml.Trim().Length == 0)
                    return;

                // Existing key columns are cleared, but the Primary_Key object and its name stay.
                // A non-blank section with no PRIMARYKEY rows therefore leaves a key with no
                // columns, which GetPKeysXml then skips.
                if (Primary_Key != null && Primary_Key.ListOfColumns != null)
                    Primary_Key.ListOfColumns.Clear();

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);

                XmlNode node1 = xdoc.SelectSingleNode("PRIMARYKEYS");

                XmlNodeList nodeList = xdoc.SelectNodes("PRIMARYKEYS/PRIMARYKEY");
                if (nodeList == null)
                    return;
                IEnumerator ienum = nodeList.GetEnumerator();
                // Without a connection, the method stops here after the columns were already
                // cleared.
                DataConn dNode = (DataConn)Parent;
                if (dNode == null || dNode.VsConnInst == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "vsConn is null");
                    return;
                }
                XmlNode tempNode = null;
                // constName is kept across rows, so a row with no CONSTNAME element reuses the
                // previous row's name and joins that key.
                string constName = "";
                string pkSourceName = null;
                bool isAdd = false;
                while (ienum.MoveNext())
                {
                    XmlNode colNode = ienum.Current as XmlNode;
                    if (colNode != null)
                    {
                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("CONSTNAME");
                        if (tempNode != null)
                            constName = tempNode.InnerXml;

                        if (constName == null || constName.Length == 0)
                            continue;

                        // Example: rows "PK1" with column A and "PK1" with column B, on a table
                        // with no key yet. The first row finds no key name, so isAdd is true and
                        // pkSourceName becomes "PK1". The second row matches pkSourceName, so
                        // isAdd is false and column B joins the same key.
                        if (Primary_Key != null && Primary_Key.Name != null && Primary_Key.Name.Length != 0)
                        {
                            // The existing key name is assumed to be double-quoted. Element [1] is
                            // the unquoted text. A name with no quote makes the index throw, which
                            // is caught below.
                            string[] pkName = Primary_Key.Name.Split('"');
                            if (string.Compare(constName, pkSourceName, true) == 0 || (pkName.Length != 0 && string.Compare(constName, pkName[1], true) == 0))
                                isAdd = false;
                            else
                                isAdd = true;
                        }
                        else
                            isAdd = true;

                        string strColName = "";
                        // Stays -1 when COLSEQ is missing or empty on connections without
                        // SUPPORTS_INFORMIX.
                        int seqNum = -1;

                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("COLNAME");
                        if (tempNode != null)
                            strColName = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                        tempNode = null;
                        // Under SUPPORTS_INFORMIX the catalog COLSEQ is ignored, and key columns
                        // are numbered 1, 2, 3 in row order instead.
                        bool isInSeries = dNode.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.SUPPORTS_INFORMIX);
                        if (!isInSeries)
                        {
                            tempNode = colNode.SelectSingleNode("COLSEQ");
                            if (tempNode != null && (tempNode.InnerXml.Length != 0))
                                seqNum = Convert.ToInt32(tempNode.InnerXml);

                            tempNode = null;
                        }
                        else
                            seqNum = i++;
                        string strDataType = "";
                        tempNode = colNode.SelectSingleNode("TYPENAME");
                        if (tempNode != null)
                            strDataType = tempNode.InnerXml;

                        // The key gets a new column object holding only name, type and order. It
                        // is not the same object as the matching entry in ListOfColumns.
                        TableColumn column = new TableColumn(dNode.VsConnInst);
                        column.Name = strColName;

                        // A listed or known type is kept as read, and any other name goes through
                        // FormatModelIdentifier. Unlike SetColumnsXml, no abbreviation mapping is
                        // applied here.
                        List<string> dataTypes = dNode.VsConnInst.GetSupportedDataTypes();
                        if ((dataTypes.Contains(strDataType)) ||
                           (string.Compare(strDataType, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0) ||
                                (string.Compare(strDataType, VSDataType.SQL_TYPE_CHARACTER, true) == 0) ||
                                (string.Compare(strDataType, VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) == 0))
                        {
                            column.DataType = strDataType;
                        }
                        else
                        {
                            column.DataType = SQLIdentifierFormatter.FormatModelIdentifier(strDataType);
                        }

                        // Key columns are always given ascending order here, whatever the catalog
                        // says.
                        column.Order = ORDER_TYPES.ASC.ToString();

                        PrimaryKey pk = null;

                        if (isAdd)
                        {
                            pk = new PrimaryKey();
                            pkSourceName = constName;
                            if (mode == DesignerOpenMode.Open)
                                pk.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
                            if (mode == DesignerOpenMode.Clone)
                            {
                                // On these platforms cloned constraints are renamed using the
                                // counter, because constraint names must not collide with those of
                                // the source table.
                                if (isInSeries || dNode.DbPlatformName.Trim().Equals("AS400")
                                    || dNode.DbPlatformName.Trim().Equals("OS390"))
                                {
                                    constName = IBM.Data.Tools.Utilities.Common.UIUtilities.GetANewName(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DEFAULT_PKEY_NAME")) + conscounter;
                                }
                                conscounter++;
                            }

                            // The stored name is formatted, but pkSourceName keeps the raw catalog
                            // text, and later rows are compared against that raw text.
                            pk.Name = SQLIdentifierFormatter.FormatModelIdentifier(constName);

                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("DEFINER");
                            if (tempNode != null)
                                pk.SchemaName = tempNode.InnerXml;

                            pk.ListOfColumns.Add(seqNum, column);
                            // The new object replaces any previous primary key, including its
                            // ActionFlag and schema.
                            this.Primary_Key = pk;
                        }
                        else
                        {
                            // Later rows of the same constraint add their columns to the key now
                            // held in Primary_Key.
                            pk = this.Primary_Key;
                            if (pk != null)
                                pk.ListOfColumns.Add(seqNum, column);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in Setting xml for Primary Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(417, 1, "Error in Setting xml for Primary Keys");
                VsaiDB2Trace.FncData(417, 2, exc.Message);
            }
        }
        #endregion Primary Key

        #region Unique Key

        /// <summary>
        /// Writes one UNIQUEKEY per key not marked DROP, in list-key order. Each has TYPE "U", this
        /// table's name and schema, and its columns with COLSEQ taken from the keys of the column
        /// list.
        /// </summary>
        private void GetUKeysXml(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);

                // Returns before UNIQUEKEYS is created only when the list is empty. A list holding
                // only dropped keys still yields an empty UNIQUEKEYS element, so IsDirty sees a
                // difference between a table that has dropped keys and one that has none.
                if (UniqueKeyList == null || UniqueKeyList.Count == 0)
                    return;

                XmlNode uniqueKeysNode = null;
                uniqueKeysNode = createAndAppendNode(xdoc, "UNIQUEKEYS", tableNode);
                if (uniqueKeysNode != null)
                {
                    IEnumerator ienum = UniqueKeyList.Keys.GetEnumerator();

                    while (ienum.MoveNext())
                    {
                        UniqueKey uk = UniqueKeyList[ienum.Current] as UniqueKey;

                        // Keys marked DROP are left out of the XML, so a pending drop makes the
                        // output differ from the original.
                        if (uk != null && (string.Compare(uk.ActionFlag, ServerCore.ACTION_FLAG.DROP.ToString(), true) != 0))
                        {
                            XmlNode uniqueKeyNode = createAndAppendNode(xdoc, "UNIQUEKEY", uniqueKeysNode);
                            if (uniqueKeyNode != null)
                            {
                                XmlNode node = null;
                                node = createAndAppendNode(xdoc, "CONSTNAME", uniqueKeyNode);
                                if (node != null)
                                    node.InnerText = uk.Name;

                                node = null;
                                node = createAndAppendNode(xdoc, "DEFINER", uniqueKeyNode);
                                if (node != null)
                                    node.InnerText = uk.SchemaName;

                                node = null;
                                node = createAndAppendNode(xdoc, "TABNAME", uniqueKeyNode);
                                if (node != null)
                                    node.InnerText = this.Name;

                                node = null;
                                node = createAndAppendNode(xdoc, "TABSCHEMA", uniqueKeyNode);
                                if (node != null)
                                    node.InnerText = this.SchemaName;

                                node = null;
                                node = createAndAppendNode(xdoc, "TYPE", uniqueKeyNode);
                                if (node != null)
                                    node.InnerText = "U";

                                XmlNode colNode = createAndAppendNode(xdoc, "COLUMNS", uniqueKeyNode);
                                if (colNode == null)
                                    return;

                                // COLSEQ here is the column's key in the unique key's own list.
                                // SetUKeysXml took that key from the catalog COLSEQ or from its
                                // running count.
                                IEnumerator ienumCols = uk.ListOfColumns.Keys.GetEnumerator();
                                while (ienumCols.MoveNext())
                                {
                                    XmlNode column = createAndAppendNode(xdoc, "COLUMN", colNode);
                                    TableColumn tc = uk.ListOfColumns[ienumCols.Current] as TableColumn;

                                    if (tc != null && column != null)
                                    {
                                        node = null;
                                        node = createAndAppendNode(xdoc, "TYPENAME", column);
                                        if (node != null)
                                            node.InnerText = tc.DataType;

                                        node = null;
                                        node = createAndAppendNode(xdoc, "COLNAME", column);
                                        if (node != null)
                                            node.InnerText = tc.Name;

                                        node = null;
                                        node = createAndAppendNode(xdoc, "COLSEQ", column);
                                        if (node != null)
                                            node.InnerText = ienumCols.Current.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table Unique Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(416, 1, "Error in GetXML for Table Unique Keys");
                VsaiDB2Trace.FncData(416, 2, exc.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        /// <summary>
        /// This method sets the unique key from the xml document.
        /// </summary>
        /// <param name="xml">xml document.</param>
        /// <param name="mode">DesignerOpenMode</param>
        public void SetUKeysXml(string xml, DesignerOpenMode mode)
        {
            try
            {
                if (xml == null || xml.Trim().Length == 0)
                    return;

                // Running column number, used instead of COLSEQ under SUPPORTS_INFORMIX. It is
                // shared by all unique keys in the section, so a second key's columns continue the
                // count. Example: keys with two columns and one column get numbers 1 and 2, and
                // then 3.
                int i = 1;

                if (UniqueKeyList == null)
                    return;
                // The whole list is cleared, so only keys in this section survive. A section with
                // no usable UNIQUEKEY rows leaves the table with no unique keys.
                UniqueKeyList.Clear();

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);

                XmlNode node1 = xdoc.SelectSingleNode("UNIQUEKEYS");

                XmlNodeList nodeList = xdoc.SelectNodes("UNIQUEKEYS/UNIQUEKEY");

                if (nodeList == null)
                    return;

                IEnumerator ienum = nodeList.GetEnumerator();

                // Because the list was already cleared, a missing connection leaves the table with
                // no unique keys.
                DataConn dNode = (DataConn)Parent;
                if (dNode == null || dNode.VsConnInst == null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "vsConn is null");
                    return;
                }
                XmlNode tempNode = null;
                // Next 1-based list key for a new unique key. It advances only when a name is seen
                // for the first time, in step with arrList.
                int sub = 1;
                string constName = "";
                System.Collections.ArrayList arrList = new System.Collections.ArrayList();
                bool isAdd = false;

                while (ienum.MoveNext())
                {
                    XmlNode colNode = ienum.Current as XmlNode;
                    if (colNode != null)
                    {
                        tempNode = null;
                        // As in SetPKeysXml, constName carries over when a row has no CONSTNAME
                        // element.
                        tempNode = colNode.SelectSingleNode("CONSTNAME");
                        if (tempNode != null)
                            constName = tempNode.InnerXml;

                        if (constName == null || constName.Length == 0)
                            continue;

                        tempNode = null;
                        string typeName = "";
                        tempNode = colNode.SelectSingleNode("TYPENAME");
                        if (tempNode != null)
                            typeName = tempNode.InnerXml;
                        string genName = "";
                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("IDENTITY_GENERATION");
                        if (tempNode != null)
                            genName = tempNode.InnerXml;
                        // Only a row whose type is ROWID and whose identity generation is ALWAYS
                        // is skipped. All other rows are kept.
                        if (!((typeName == null || typeName.Length == 0 || genName == null || genName.Length == 0
                            || (!(genName.Trim().ToUpperInvariant().Equals("ALWAYS"))) || (!(typeName.Trim().ToUpperInvariant().Equals("ROWID"))))))
                        {
                            continue;
                        }

                        // arrList records the constraint names already seen. The first row of each
                        // name creates the key, and later rows add columns to it.
                        if (arrList.Count > 0)
                        {
                            if (arrList.Contains(constName))
                                isAdd = false;
                            else
                            {
                                isAdd = true;
                                arrList.Add(constName);
                            }
                        }
                        else
                        {
                            // Names are recorded before any Clone renaming, so arrList holds
                            // catalog names and later rows of a renamed key still find it. A row
                            // skipped by the ROWID test is never recorded, so it cannot shift the
                            // positions the lookup below relies on. Example: rows UK_A, UK_B, UK_A
                            // give arrList [UK_A, UK_B], and the third row finds index 0 and adds
                            // to list key 1.
                            arrList.Add(constName);
                            isAdd = true;
                        }

                        string strColName = "";
                        int seqNum = -1;

                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("COLNAME");
                        if (tempNode != null)
                            strColName = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                        tempNode = null;
                        bool isInSeries = dNode.VsConnInst.ListOfFeatures.IsFeatureSupported(Provider.Common.ProviderFeature.SUPPORTS_INFORMIX);
                        if (!isInSeries)
                        {
                            tempNode = colNode.SelectSingleNode("COLSEQ");
                            if (tempNode != null && (tempNode.InnerXml.Length != 0))
                                seqNum = Convert.ToInt32(tempNode.InnerXml);

                            tempNode = null;
                        }
                        else
                            seqNum = i++;

                        TableColumn column = new TableColumn(dNode.VsConnInst);
                        column.Name = strColName;
                        

                        // Type handling is the same as in SetPKeysXml: listed or known types are
                        // kept as read, and others are formatted.
                        List<string> dataTypes = dNode.VsConnInst.GetSupportedDataTypes();
                        if ((dataTypes.Contains(typeName)) ||
                                (String.Compare(typeName, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0) ||
                                (string.Compare(typeName, VSDataType.SQL_TYPE_CHARACTER, true) == 0) ||
                                (string.Compare(typeName, VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) == 0))
                        {
                            column.DataType = typeName;
                        }
                        else
                        {
                            column.DataType = SQLIdentifierFormatter.FormatModelIdentifier(typeName);
                        }

                        column.Order = ORDER_TYPES.ASC.ToString();

                        UniqueKey uk = null;

                        if (isAdd)
                        {
                            uk = new UniqueKey();
                            if (mode == DesignerOpenMode.Open)
                                uk.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();

                            if (mode == DesignerOpenMode.Clone)
                            {
                                if (isInSeries || dNode.DbPlatformName.Trim().Equals("AS400")
                                    || dNode.DbPlatformName.Trim().Equals("OS390"))//fixed for issue 87693
                                {
                                    constName = IBM.Data.Tools.Utilities.Common.UIUtilities.GetANewName(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DEFAULT_FKEY_NAME")) + conscounter;
                                }
                                conscounter++;
                            }

                            // The stored name is the formatted, and in Clone mode possibly
                            // renamed, constName, while arrList keeps the catalog name.
                            uk.Name = SQLIdentifierFormatter.FormatModelIdentifier(constName);

                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("DEFINER");
                            if (tempNode != null)
                                uk.SchemaName = tempNode.InnerXml;

                            uk.ListOfColumns.Add(seqNum, column);
                            // Unique keys are stored under 1-based keys in the order they are
                            // first met.
                            this.UniqueKeyList.Add(sub++, uk);
                        }
                        else
                        {
                            // Unique keys are found by the position of their source name in
                            // arrList, because the list is keyed by number in the same order.
                            uk = this.UniqueKeyList[arrList.IndexOf(constName) + 1] as UniqueKey;
                            if (uk != null)
                                uk.ListOfColumns.Add(seqNum, column);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in setting xml for Unique Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(415, 1, "Error in setting xml for Unique Keys");
                VsaiDB2Trace.FncData(415, 2, exc.Message);
            }
        }
        #endregion Unique Key

        #region Foriegn Key

        /// <summary>
        /// Writes one FOREIGNKEY per key not marked DROP. Each has the referenced table and schema,
        /// the update and delete rules as stored, and the child and parent column names joined into
        /// FK_COLNAMES and PK_COLNAMES. The TABSCHEMA written is this table's schema, not the key's
        /// own SchemaName.
        /// </summary>
        private void GetFKeysXml(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);

                // Only an empty list skips the FOREIGNKEYS element. A list of dropped keys still
                // writes it with no children.
                if (this.ForeignKeyList == null || this.ForeignKeyList.Count == 0)
                    return;

                XmlNode foreignKeysNode = null;
                foreignKeysNode = createAndAppendNode(xdoc, "FOREIGNKEYS", tableNode);
                if (foreignKeysNode != null)
                {
                    IEnumerator ienum = ForeignKeyList.Keys.GetEnumerator();

                    while (ienum.MoveNext())
                    {
                        ForeignKey fk = ForeignKeyList[ienum.Current] as ForeignKey;

                        if (fk != null && (string.Compare(fk.ActionFlag, ServerCore.ACTION_FLAG.DROP.ToString(), true) != 0))
                        {
                            XmlNode foreignKeyNode = createAndAppendNode(xdoc, "FOREIGNKEY", foreignKeysNode);
                            if (foreignKeyNode != null)
                            {
                                XmlNode node = null;
                                node = createAndAppendNode(xdoc, "CONSTNAME", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = fk.Name;

                                node = null;
                                node = createAndAppendNode(xdoc, "TABSCHEMA", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = this.SchemaName;

                                node = null;
                                node = createAndAppendNode(xdoc, "REFTABNAME", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = fk.ForeignKeyTableName;

                                node = null;
                                node = createAndAppendNode(xdoc, "REFTABSCHEMA", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = fk.ForeignKeyTableSchema;

                                node = null;
                                node = createAndAppendNode(xdoc, "UPDATE_RULE", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = fk.ActionOnUpdate;

                                node = null;
                                node = createAndAppendNode(xdoc, "DELETE_RULE", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = fk.ActionOnDelete;

                                IEnumerator ienumChildCols = fk.ListOfColumns.Keys.GetEnumerator();

                                string strChildCols = "";
                                while (ienumChildCols.MoveNext())
                                {
                                    // For foreign keys, ListOfColumns holds column names as
                                    // strings, keyed by 0-based sequence, as SetFKeysXml stores
                                    // them. A value that is not a string is skipped.
                                    string strChildCol = fk.ListOfColumns[ienumChildCols.Current] as string;
                                    if (strChildCol != null)
                                    {
                                        // Column names are joined with a trailing space after each
                                        // one. For example, "A B " for two columns.
                                        strChildCols = strChildCols + strChildCol + " ";
                                    }
                                }
                                node = null;
                                node = createAndAppendNode(xdoc, "FK_COLNAMES", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = strChildCols;

                                // Parent columns come from ExternalPrimaryKeys in key order, so
                                // they line up with the child columns by position. Example: child
                                // {0:A, 1:B} and parent {0:X, 1:Y} give FK_COLNAMES "A B " and
                                // PK_COLNAMES "X Y ".
                                string strParentCols = "";
                                IEnumerator ienumParentCols = fk.ExternalPrimaryKeys.Keys.GetEnumerator();

                                while (ienumParentCols.MoveNext())
                                {
                                    string strParentCol = fk.ExternalPrimaryKeys[ienumParentCols.Current] as string;
                                    if (strParentCol != null)
                                    {
                                        strParentCols = strParentCols + strParentCol + " ";
                                    }
                                }
                                node = null;
                                node = createAndAppendNode(xdoc, "PK_COLNAMES", foreignKeyNode);
                                if (node != null)
                                    node.InnerText = strParentCols;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table Foreign Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(414, 1, "Error in GetXML for Table Foreign Keys");
                VsaiDB2Trace.FncData(414, 2, exc.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        /// <summary>
        /// This method sets the foriegn keys from the xml document.
        /// </summary>
        /// <param name="xml">xml document</param>
        /// <param name="mode">mode</param>
        public void SetFKeysXml(string xml, DesignerOpenMode mode)
        {
            try
            {
                if (xml == null || xml.Trim().Length == 0)
                    return;
                DataConn dNode = (DataConn)Parent;
                if (this.ForeignKeyList == null)
                    return;

                // All foreign keys are cleared before parsing. A missing connection does not stop
                // this method, because dNode is tested only where the rule provider is looked up.
                this.ForeignKeyList.Clear();

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);

                XmlNode node1 = xdoc.SelectSingleNode("FOREIGNKEYS");

                XmlNodeList nodeList = xdoc.SelectNodes("FOREIGNKEYS/FOREIGNKEY");

                if (nodeList == null)
                    return;

                IEnumerator ienum = nodeList.GetEnumerator();

                XmlNode tempNode = null;
                // Next 1-based list key for a new foreign key. arrList positions match these keys
                // because names are added in the same order.
                int indexCounter = 1;
                string constName = "";
                ArrayList arrList = new ArrayList();
                bool isAdd = false;
                while (ienum.MoveNext())
                {
                    isAdd = false;
                    XmlNode colNode = ienum.Current as XmlNode;

                    if (colNode != null)
                    {
                        // constName carries over from the previous row when a row has no CONSTNAME
                        // element, so such a row joins the previous key.
                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("CONSTNAME");
                        if (tempNode != null)
                            constName = tempNode.InnerXml;

                        if (constName == null || constName.Length == 0)
                            continue;

                        if (arrList.Count > 0)
                        {
                            if (arrList.Contains(constName))
                                isAdd = false;
                            else
                            {
                                isAdd = true;
                                arrList.Add(constName);
                            }
                        }
                        else
                        {
                            arrList.Add(constName);
                            isAdd = true;
                        }

                        string strChildCol = "";
                        string strChildColSeqNum = "";

                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("FKCOLUMN_NAME");
                        if (tempNode != null)
                            strChildCol = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("FKCOLSEQ");
                        if (tempNode != null)
                            strChildColSeqNum = tempNode.InnerXml;

                        int childColSeqNum = -1;
                        if (strChildColSeqNum != null && (strChildColSeqNum.Length != 0))
                        {
                            childColSeqNum = Convert.ToInt32(strChildColSeqNum);
                            // Catalog sequence numbers are 1-based and are stored 0-based. For
                            // example, FKCOLSEQ 1 becomes key 0. A missing number gives -1.
                            childColSeqNum--;
                        }

                        string strParentCol = "";
                        string strParentColSeqNum = "";

                        tempNode = null;
                        // PKCOLUMN_NAME is the referenced column for the same row, so each row
                        // pairs one child column with one parent column. Both are stored under
                        // their own 0-based sequence.
                        tempNode = colNode.SelectSingleNode("PKCOLUMN_NAME");
                        if (tempNode != null)
                            strParentCol = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("PKCOLSEQ");
                        if (tempNode != null)
                            strParentColSeqNum = tempNode.InnerXml;

                        int parentColSeqNum = -1;
                        if (strParentColSeqNum != null && (strParentColSeqNum.Length != 0))
                        {
                            parentColSeqNum = Convert.ToInt32(strParentColSeqNum);
                            parentColSeqNum--;
                        }

                        ForeignKey fk = null;

                        if (isAdd)//condition is strange, but it is taken care in above cases.
                        {
                            fk = new ForeignKey();
                            if (mode == DesignerOpenMode.Open)
                                fk.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();

                            if (mode == DesignerOpenMode.Clone)
                            {
                                // Reading informixSupported relies on SetColumnsXml having set it
                                // earlier in the same load.
                                if (this.informixSupported || dNode.DbPlatformName.Trim().Equals("AS400")
                                    || dNode.DbPlatformName.Trim().Equals("OS390"))//fixed for issue 87693
                                {
                                    constName = IBM.Data.Tools.Utilities.Common.UIUtilities.GetANewName(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DEFAULT_FKEY_NAME")) + conscounter;
                                }
                                conscounter++;
                            }

                            fk.Name = SQLIdentifierFormatter.FormatModelIdentifier(constName);

                            tempNode = null;
                            // Unlike primary and unique keys, the foreign key schema comes from
                            // TABSCHEMA and is formatted.
                            tempNode = colNode.SelectSingleNode("TABSCHEMA");
                            if (tempNode != null)
                                fk.SchemaName = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("REFTABNAME");
                            if (tempNode != null)
                                fk.ForeignKeyTableName = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("REFTABSCHEMA");
                            if (tempNode != null)
                                fk.ForeignKeyTableSchema = SQLIdentifierFormatter.FormatModelIdentifier(tempNode.InnerXml);

                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("UPDATE_RULE");
                            /* Fix for z/OS and iSeries ON UPDATE issue */
                            Provider.Common.VSForeignKey fkProvider = null; 
                            // Rule codes are converted by the connection's foreign-key provider
                            // when one exists. Otherwise the raw catalog text is stored. A missing
                            // rule element gives an empty string.
                            if (dNode != null && dNode.VsConnInst != null)
                            {
                                fkProvider = dNode.VsConnInst.ForeignKeysObjectProvider;
                            }
                            if (tempNode != null)
                            {
                                if (fkProvider != null)
                                {
                                    fk.ActionOnUpdate = fkProvider.ConvertOnUpdateRuleToString(tempNode.InnerXml);
                                }
                                else
                                {
                                    fk.ActionOnUpdate = tempNode.InnerXml;
                                }
                            }
                            else
                            {
                                fk.ActionOnUpdate = ""; ;
                            }

                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("DELETE_RULE");
                            if (tempNode!=null)
                            {
                                if (fkProvider != null)
                                {
                                    fk.ActionOnDelete = fkProvider.ConvertOnDeleteRuleToString(tempNode.InnerXml);
                                }
                                else
                                {
                                    fk.ActionOnDelete = tempNode.InnerXml;
                                }
                            }
                            else
                            {
                                fk.ActionOnDelete = "";
                            }
                            // fix ends here.

                            if (!fk.ListOfColumns.ContainsKey(childColSeqNum))
                                fk.ListOfColumns.Add(childColSeqNum, strChildCol);
                            // Duplicate sequence numbers are ignored, so the first column name
                            // seen for each position is kept.
                            if (!fk.ExternalPrimaryKeys.ContainsKey(parentColSeqNum))
                                fk.ExternalPrimaryKeys.Add(parentColSeqNum, strParentCol);

                            // Stored under the next 1-based key, which is the arrList position of
                            // its catalog name plus one.
                            ForeignKeyList.Add(indexCounter++, fk);
                        }
                        else
                        {
                            // Same lookup as in SetUKeysXml. Example: rows FK1, FK2, FK1 put the
                            // third row's columns into list key 1.
                            fk = this.ForeignKeyList[arrList.IndexOf(constName) + 1] as ForeignKey;
                            if (fk != null)
                            {
                                if (!fk.ListOfColumns.ContainsKey(childColSeqNum))
                                    fk.ListOfColumns.Add(childColSeqNum, strChildCol);
                                if (!fk.ExternalPrimaryKeys.ContainsKey(parentColSeqNum))
                                    fk.ExternalPrimaryKeys.Add(parentColSeqNum, strParentCol);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in setting xml for Foreign Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(413, 1, "Error in setting xml for Foreign Keys");
                VsaiDB2Trace.FncData(413, 2, exc.Message);
            }
        }
        #endregion Foriegn Key
        #endregion Keys Management

        #region Check Constraint Management

        /// <summary>
        /// Writes one CONSTRAINT per check constraint not marked DROP, with its expression as TEXT
        /// and its comment as REMARKS. This table's name and schema are written, not the
        /// constraint's own schema.
        /// </summary>
        private void GetCheckConstraintXml(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
                VsaiDB2Trace.FncEntry(412);

                // Only an empty list skips the CONSTRAINTS element. A list that holds only dropped
                // constraints still writes it with no children.
                if (CheckConstraintList == null || CheckConstraintList.Count == 0)
                    return;

                XmlNode checkConstraintsNode = null;
                checkConstraintsNode = createAndAppendNode(xdoc, "CONSTRAINTS", tableNode);
                if (checkConstraintsNode != null)
                {
                    IEnumerator ienum = CheckConstraintList.Keys.GetEnumerator();
                    while (ienum.MoveNext())
                    {
                        CheckConstraint cc = CheckConstraintList[ienum.Current] as CheckConstraint;
                        if (cc != null && (string.Compare(cc.ActionFlag, ServerCore.ACTION_FLAG.DROP.ToString(), true) != 0))
                        {
                            XmlNode checkConstraintNode = createAndAppendNode(xdoc, "CONSTRAINT", checkConstraintsNode);
                            if (checkConstraintNode != null)
                            {
                                XmlNode node = null;
                                node = createAndAppendNode(xdoc, "CONSTNAME", checkConstraintNode);
                                if (node != null)
                                    node.InnerText = cc.Name;

                                node = null;
                                node = createAndAppendNode(xdoc, "TABNAME", checkConstraintNode);
                                if (node != null)
                                    node.InnerText = this.Name;

                                node = null;
                                node = createAndAppendNode(xdoc, "TABSCHEMA", checkConstraintNode);
                                if (node != null)
                                    node.InnerText = this.SchemaName;

                                node = null;
                                node = createAndAppendNode(xdoc, "TEXT", checkConstraintNode);
                                if (node != null)
                                    node.InnerText = cc.Expression;

                                node = null;
                                node = createAndAppendNode(xdoc, "REMARKS", checkConstraintNode);
                                if (node != null)
                                    node.InnerText = cc.Comment;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Check Constraints");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(412, 1, "Error in GetXML for Check Constraints");
                VsaiDB2Trace.FncData(412, 2, exc.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        /// <summary>
        /// This method dets the check constraints from the xml document.
        /// </summary>
        /// <param name="xml">xml document</param>
        /// <param name="mode">mode</param>
        public void SetCheckConstraintXml(string xml, DesignerOpenMode mode)
        {
            try
            {
                if (xml == null || xml.Trim().Length == 0)
                    return;

                if (this.CheckConstraintList == null)
                    return;

                // All check constraints are cleared before parsing, so only those in this section
                // remain.
                this.CheckConstraintList.Clear();


                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);

                XmlNode node1 = xdoc.SelectSingleNode("CONSTRAINTS");

                XmlNodeList nodeList = xdoc.SelectNodes("CONSTRAINTS/CONSTRAINT");
                if (nodeList == null)
                    return;
                IEnumerator ienum = nodeList.GetEnumerator();

                XmlNode tempNode = null;
                // Every CONSTRAINT element gets its own 1-based entry. Rows are not merged by name
                // as key rows are.
                int counter = 1;

                while (ienum.MoveNext())
                {
                    XmlNode chkNode = ienum.Current as XmlNode;

                    if (chkNode != null)
                    {
                        CheckConstraint cc = new CheckConstraint();

                        if (mode == DesignerOpenMode.Open)
                            cc.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();

                        tempNode = null;
                        tempNode = chkNode.SelectSingleNode("CONSTNAME");
                        // Name and schema are taken as raw InnerXml without formatting, unlike key
                        // names.
                        if (tempNode != null)
                            cc.Name = tempNode.InnerXml;

                        tempNode = null;
                        tempNode = chkNode.SelectSingleNode("TABSCHEMA");
                        if (tempNode != null)
                            cc.SchemaName = tempNode.InnerXml;

                        tempNode = null;
                        tempNode = chkNode.SelectSingleNode("TEXT");
                        if (tempNode != null)
                        {
                            string parsedText = tempNode.InnerXml;
                            UIUtilities.CleanupSpecialChars(ref parsedText);
                            cc.Expression = parsedText;
                        }

                        tempNode = null;
                        tempNode = chkNode.SelectSingleNode("REMARKS");
                        if (tempNode != null && (tempNode.InnerXml.Trim().Length != 0))
                        {
                            string strComments = tempNode.InnerXml;
                            UIUtilities.CleanupSpecialChars(ref strComments);
                            cc.Comment = strComments;
                        }

                        if (mode == DesignerOpenMode.Clone)
                        {
                            //handle naming conflict.
                            ArrayList rowMap = new ArrayList();
                            rowMap.Add(cc.Name);
                            // The name is passed with a list holding only itself. The helper is
                            // expected to return the next variant, which avoids a clash with the
                            // source constraint.
                            cc.Name = IBM.Data.Tools.Utilities.Common.UIUtilities.GetNextNameForAlikeNames(rowMap, cc.Name);
                        }

                        CheckConstraintList.Add(counter++, cc);
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in setting xml for Check Constraints");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);
                VsaiDB2Trace.FncData(411, 1, "Error in setting xml for Check Constraints");
                VsaiDB2Trace.FncData(411, 2, exc.Message);
            }
        }
        #endregion Check Constraint Management

        #region Utilities
        /// <summary>
        /// Linear search by name, without regard to case. It returns the first match in key order,
        /// or null when nothing matches. Entries that are not Core objects are passed over.
        /// </summary>
        private Core findIBMObjectInList(SortedList slist, string constraintName)
        {
            IEnumerator ienum = slist.Keys.GetEnumerator();

            while (ienum.MoveNext())
            {
                Core ibmObj = slist[ienum.Current] as Core;
                if ((ibmObj != null) && (string.Compare(ibmObj.Name, constraintName, true) == 0))
                    return ibmObj;
            }
            return null;
        }

        /// <summary>
        /// Returns a boolean value for a string.
        /// </summary>
        /// <param name="str">String containing value.</param>
        /// <returns>boolean value.</returns>
        public bool GetBoolValue(string str)
        {
            // Only "Y", compared without regard to case, counts as true. Null, empty and every
            // other value give false.
            if (string.Compare(str, "Y", true) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Returns a boolean value of whether data is binary or not.
        /// </summary>
        /// <param name="dataType">data type to compare.</param>
        /// <param name="str">String containing value.</param>
        /// <returns>boolean value.</returns>
        public bool GetIsBinaryData(string dataType, string str)
        {
            // A missing or empty flag means not binary, whatever the type.
            if (str == null || str.Length == 0)
                return false;
            try
            {
                // Example: a character type such as SQL_TYPE_VARCHAR with "-3" returns true. A
                // non-character type with "0" falls through and returns false, since "0" is not
                // "B".
                int val = Convert.ToInt32(str);
                if (string.Compare(dataType, VSDataType.SQL_TYPE_CHAR, true) == 0 ||
                    string.Compare(dataType, VSDataType.SQL_TYPE_CHARACTER, true) == 0 ||
                    string.Compare(dataType, VSDataType.SQL_TYPE_VARCHAR, true) == 0 ||
                    string.Compare(dataType, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0 ||
                    string.Compare(dataType, VSDataType.SQL_TYPE_LONGVARCHAR_NOSPACE, true) == 0)
                {
                    // For character types, catalog codes 0, -2 and -3 mean binary. A value that is
                    // not numeric falls through to the "B" check.
                    if (val == 0)
                        return true;
                    if (val == -3 || val == -2)
                        return true;
                }
            }
            catch
            {
            }

            // The "B" test, done without regard to case, applies to every type, so "b" on any
            // column returns true.
            if (string.Compare(str, "B", true) == 0)
                return true;
            return false;
        }
        /// <summary>
        /// This method renames the Table
        /// </summary>
        public void RenameObjectsForClone()
        {
            // Appends a counter to the current Name. With a connection, the value IncrementCounter
            // returns for that connection's key is appended. Without one, the static m_CloneNum is
            // shared by all Table instances and is read before it is incremented, so the first
            // such clone of "T" becomes "T1", and the next clone of any table gets 2.
            DataConn dataconn = (DataConn)Parent;
            if (dataconn != null && dataconn.VsConnInst != null)
            {

                // The clone counter is kept per connection, so clone names are numbered separately
                // for each connection. When there is no connection, the static m_CloneNum is used
                // instead.
                string cloneCountGUID = ServerCore.TABLE_DESIGNER_ID + dataconn.VsConnInst.GetConnGuid();
                //Increment and assign the counter for maintianing uniquness of clones
                ModelExtension.Common.MExtensionFactory.AddCounter(cloneCountGUID);
                this.Name = this.Name + ModelExtension.Common.MExtensionFactory.IncrementCounter(cloneCountGUID);
            }
            else
                Name = Name + m_CloneNum++;
        }

        /// <summary>
        /// This method returns the clone of the IBMObject
        /// </summary>
        /// <returns>Cloned object</returns>
        public override Core Clone()
        {
            // The base class produces the copy. This method then replaces the collections with new
            // lists, so the copy shares no list instance with the source.
            Table table2 = base.Clone() as Table;

            // A base copy that is not a Table yields null, and nothing else is copied.
            if (table2 == null)
                return null;
            try
            {
                table2.UniqueKeyList = new SortedList();
                table2.ForeignKeyList = new SortedList();
                table2.IndexList = new SortedList();
                table2.CheckConstraintList = new SortedList();
                table2.ListOfPrivileges = new List<IPrivilege>();

                if (this.Primary_Key != null)
                {
                    // Each child's Parent is cleared before it is cloned. The source objects are
                    // left with a null Parent afterwards.
                    this.Primary_Key.Parent = null;
                    table2.Primary_Key = (PrimaryKey)this.Primary_Key.Clone();
                }

                IEnumerator ienum = UniqueKeyList.Keys.GetEnumerator();
                while (ienum.MoveNext())
                {

                    // Entries keep their original list keys in the copy, so lookups that rely on
                    // key positions still work on it. A null or non-Core entry makes the Parent
                    // assignment throw, and the catch then returns the copy with only the
                    // collections filled so far.
                    Core core = UniqueKeyList[ienum.Current] as Core;
                    core.Parent = null;
                    Core table1 = core.Clone();

                    table2.UniqueKeyList.Add(ienum.Current, table1);
                }

                ienum = this.ForeignKeyList.Keys.GetEnumerator();
                while (ienum.MoveNext())
                {
                    Core core2 = this.ForeignKeyList[ienum.Current] as Core;
                    core2.Parent = null;
                    Core table1 = core2.Clone();

                    table2.ForeignKeyList.Add(ienum.Current, table1);
                }

                // Indexes are copied into IndexList only. ListOfIndexes is not rebuilt here.
                ienum = this.IndexList.Keys.GetEnumerator();
                while (ienum.MoveNext())
                {
                    Core core2 = this.IndexList[ienum.Current] as Core;
                    core2.Parent = null;
                    Core table1 = core2.Clone();

                    table2.IndexList.Add(ienum.Current, table1);
                }

                ienum = this.CheckConstraintList.Keys.GetEnumerator();
                while (ienum.MoveNext())
                {
                    Core core2 = this.CheckConstraintList[ienum.Current] as Core;
                    core2.Parent = null;
                    Core table1 = core2.Clone();

                    table2.CheckConstraintList.Add(ienum.Current, table1);
                }


                if (this.ListOfPrivileges != null)
                {
                    for (int i = 0; i < this.ListOfPrivileges.Count; i++)
                    {
                        // Privileges are cloned one by one after a cast to Privilege, so an entry
                        // of another IPrivilege type stops the copy at that point.
                        Privilege pvgTemp1 = this.ListOfPrivileges[i] as Privilege;
                        IBM.Data.Tools.BravoZa.Privilege pvgTemp2 = (IBM.Data.Tools.BravoZa.Privilege)pvgTemp1.Clone();
                        table2.ListOfPrivileges.Add(pvgTemp2);
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error occurred during clone of Table object");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);
                VsaiDB2Trace.FncData(410, 1, "Error occurred during clone of Table object");
                VsaiDB2Trace.FncData(410, 2, exc.StackTrace);
            }
            // The copy is returned even after a caught failure, so callers may receive a partly
            // filled table.
            return table2;
        }

        /// <summary>
        /// This method executes the create object sql through the provider
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public override int ExecuteCreateObject(string sql)
        {
            // Each of these methods delegates to the TablesFolderProvider of the parent
            // connection. Parent must be a DataConn with a connection, and nothing here catches
            // the exception when it is not.
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.ExecuteCreateObject(this, sql);
        }

        /// <summary>
        /// This method executes the alter object sql through the provider
        /// </summary>
        /// <param name="newDbObject"></param>
        /// <param name="sql"></param>
        /// <returns></returns>
        public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
        {
            // The new definition is cast to ITable before the provider receives it, along with
            // this table as the current definition.
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.ExecuteAlterObject(this, (ITable)newDbObject, sql);
        }

        /// <summary>
        /// This method executes the drop object sql through the provider
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public override int ExecuteDropObject(string sql)
        {
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.ExecuteDropObject(this, sql);
        }


        /// <summary>
        /// UIPropertyClass
        /// </summary>
        /// <returns></returns>
        public override Property.UIPropertyClass GetUIColumnPropertyInst()
        {
            // Returns the provider's parameter property instance, the same object that
            // CreateUIParamPropertyInst and InitializeUIParamPropertyInst return.
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// UIPropertyClass
        /// </summary>
        /// <returns></returns>
        public override Property.UIPropertyClass GetUIPropertyInst()
        {
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.UIPropertiesInst;
        }

        /// <summary>
        /// Returns the UIPropertyClass for storing any additional properties bag
        /// </summary>
        /// <returns></returns>
        public override Property.UIPropertyClass CreateUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.TablesFolderProvider.CreateUIParamPropertyInst();
            // The provider's create call runs first, and only then is its UIParamPropertiesInst
            // returned.
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.UIParamPropertiesInst;
        }
        /// <summary>
        /// Returns the UIPropertyClass for storing any additional properties bag
        /// </summary>
        /// <returns></returns>
        public override Property.UIPropertyClass InitializeUIParamPropertyInst()
        {
            ((DataConn)Parent).VsConnInst.TablesFolderProvider.InitializeUIParamPropertyInst(this);
            // Same order as above, with this table passed to the provider's initialization.
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.UIParamPropertiesInst;
        }

        /// <summary>
        /// This method returns the table
        /// </summary>
        /// <param name="schemaName"> Schema name.</param>
        /// <param name="uniqueName">unique name.</param>
        /// <returns>table data.</returns>
        public DataTable ExecuteTable(string schemaName, string uniqueName)
        {
            // Schema and name are passed as given. This table's own SchemaName and Name are not
            // used.
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.ExecuteTable(schemaName, uniqueName);
        }

        /// <summary>
        /// This method updates the table with the changed dataset
        /// </summary>
        /// <param name="schemaName"> schema name.</param>
        /// <param name="uniqueName">unique name.</param>
        /// <param name="dsToUpdate">modified dataset to be updated.</param>
        public void UpdateTable(string schemaName, string uniqueName, DataSet dsToUpdate)
        {
            ((DataConn)Parent).VsConnInst.TablesFolderProvider.UpdateTable(schemaName, uniqueName, dsToUpdate);
        }

        /// <summary>
        /// This method returns an ArrayList containing the list of privileges created on this table
        /// </summary>
        /// <returns>list of privileges.</returns>
        public override ArrayList GetPrivileges()
        {
            // Returns null when there is no connection or no feature list. The provider call
            // receives no reference to this table.
            DataConn dataconn = (DataConn)Parent;
            if (dataconn != null && dataconn.VsConnInst != null && dataconn.VsConnInst.ListOfFeatures != null)
            {
                return dataconn.VsConnInst.PrivilegeTableObjectProvider.GetPrivileges();
            }
            return null;
        }

        /// <summary>
        /// This method enumerates the privi;ege for this table into the XML 
        /// </summary>
        /// <param name="xdoc">xml document.</param>
        /// <param name="tableNode">xml node.</param>
        private void GetPrivilegesXML(XmlDocument xdoc, XmlNode tableNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
                VsaiDB2Trace.FncEntry(409);

                if (ListOfPrivileges == null || ListOfPrivileges.Count == 0)
                    return;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in GetXML for Table- Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(409, 1, "Error in GetXML for Table- Privileges");
                VsaiDB2Trace.FncData(409, 2, exc.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceInfo);
        }

        /// <summary>
        /// This method sets the privieleges from the Xml document to the specifed table
        /// </summary>
        /// <param name="xml">xml document</param>            
        /// <param name="mode">integer value</param>
        public override void SetPrivilegesSetXML(string xml, DesignerOpenMode mode)
        {
            try
            {
                // A blank section returns before the clear below, so existing privileges stay in
                // place.
                if (xml == null || xml.Trim().Length == 0)
                    return;

                // Existing privileges are cleared first, so the table keeps only the grants in
                // this section.
                if (ListOfPrivileges != null && (ListOfPrivileges.Count != 0))
                    ListOfPrivileges.Clear();

                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(xml);

                XmlNodeList nodeList = xdoc.SelectNodes("PRIVILEGETABLES/PRIVILEGETABLE");
                IEnumerator ienum = nodeList.GetEnumerator();
                XmlNode tempNode = null;
                while (ienum.MoveNext())
                {
                    XmlNode colNode = ienum.Current as XmlNode;

                    if (colNode != null)
                    {
                        Privilege p = new Privilege();
                        // Each grant gets its own map from privilege name to a localized yes,
                        // grant or no string.
                        SortedList sl = new SortedList();

                        if (mode == DesignerOpenMode.Open)
                            p.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
                        string grantType = "";

                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("GRANTEE");
                        if (tempNode != null)
                        {
                            string tempString = tempNode.InnerXml;
                            // The literal PUBLIC grantee is kept unformatted, and every other
                            // grantee is formatted. The test trims, but the stored text is the
                            // untrimmed original.
                            if ((tempString.Trim()).Equals("PUBLIC"))
                                p.AuthName = tempString;
                            else
                                p.AuthName = SQLIdentifierFormatter.FormatModelIdentifier(tempString);
                        }

                        tempNode = null;
                        if (informixSupported)
                        {
                            // Only the SELECT element is read for Informix. It holds every
                            // privilege letter, where lowercase means the plain privilege and
                            // uppercase means with grant.
                            tempNode = colNode.SelectSingleNode("Select".ToUpperInvariant());
                            translateToIDSPrivilegeValue((tempNode != null) ? tempNode.InnerXml : null, ref sl);
                        }
                        else
                        {
                            // Element lookups use upper-case names such as SELECT, while map keys
                            // use mixed case such as "Select". On this path only privileges whose
                            // element is present get a map entry, so a missing element is absent
                            // from the map rather than "no".
                            tempNode = colNode.SelectSingleNode("Select".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Select", translateToPrivilegeValue(tempNode.InnerXml));
                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("Insert".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Insert", translateToPrivilegeValue(tempNode.InnerXml));
                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("Update".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Update", translateToPrivilegeValue(tempNode.InnerXml));
                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("Delete".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Delete", translateToPrivilegeValue(tempNode.InnerXml));
                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("Control".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Control", translateToPrivilegeValue(tempNode.InnerXml));
                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("Index".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Index", translateToPrivilegeValue(tempNode.InnerXml));
                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("Trigger".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Trigger", translateToPrivilegeValue(tempNode.InnerXml));
                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("References".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("References", translateToPrivilegeValue(tempNode.InnerXml));

                            tempNode = null;
                            tempNode = colNode.SelectSingleNode("Alter".ToUpperInvariant());
                            if (tempNode != null)
                                sl.Add("Alter", translateToPrivilegeValue(tempNode.InnerXml));
                        }
                        // Under SUPPORTS_INFORMIX the map holds Select, Insert, Update, Delete,
                        // Index, References and Alter, but not Control or Trigger. It is empty
                        // when the SELECT element is missing.
                        p.Privileges = sl;

                        tempNode = null;
                        tempNode = colNode.SelectSingleNode("GRANTEETYPE");
                        if (tempNode != null)
                            grantType = tempNode.InnerXml.ToString();

                        // A missing or empty grantee type counts as a user.
                        if (grantType.Trim().ToUpperInvariant().Equals("U") || grantType.Trim().ToUpperInvariant().Equals(""))
                            p.IsUser = true;
                        else
                            p.IsUser = false;
                        p.IsDeleted = false;

                        // A user grant to the table's own schema name is not added.
                        if ((p.IsUser) && (p.AuthName.Equals(SchemaName)))
                        { }
                        else
                            this.ListOfPrivileges.Add(p);

                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, "Error in setting xml for Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, exc.Message);

                VsaiDB2Trace.FncData(408, 1, "Error in setting xml for Privileges");
                VsaiDB2Trace.FncData(408, 2, exc.Message);
            }
        }

        /// <summary>
        /// Maps a catalog flag to a localized label: "Y" gives yes and "G" gives grant, after
        /// trimming and upper-casing, so " g" gives grant. Any other text, including empty, gives
        /// no. Null gives null, and that null is then stored as the map value.
        /// </summary>
        private string translateToPrivilegeValue(string value)
        {
            if (value == null)
                return null;
            if ((value.Trim().ToUpperInvariant()).Equals("Y"))
                return IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES");
            else if ((value.Trim().ToUpperInvariant()).Equals("G"))
                return IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT");
            else
                return IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO");
        }

        /// <summary>
        /// Fills seven privilege entries from one letter string. Each entry takes yes for its
        /// lowercase letter, grant for its uppercase letter, and no when neither appears. Example:
        /// "SiU" gives Select grant, Insert yes, Update grant, and no for the other four. A null
        /// string adds nothing.
        /// </summary>
        private void translateToIDSPrivilegeValue(string value, ref SortedList sl)
        {
            if (value != null)
            {
                // Lowercase letters are checked before uppercase. If a value contains both, the
                // result is the plain privilege, not with grant.
                if (value.Contains("s"))
                {
                    sl.Add("Select", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
                }
                else if (value.Contains("S"))
                {
                    sl.Add("Select", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
                }
                else
                {
                    sl.Add("Select", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
                }
                if (value.Contains("i"))
                {
                    sl.Add("Insert", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
                }
                else if (value.Contains("I"))
                {
                    sl.Add("Insert", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
                }
                else
                {
                    sl.Add("Insert", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
                }
                if (value.Contains("u"))
                {
                    sl.Add("Update", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
                }
                else if (value.Contains("U"))
                {
                    sl.Add("Update", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
                }
                else
                {
                    sl.Add("Update", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
                }
                if (value.Contains("d"))
                {
                    sl.Add("Delete", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
                }
                else if (value.Contains("D"))
                {
                    sl.Add("Delete", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
                }
                else
                {
                    sl.Add("Delete", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
                }
                if (value.Contains("x"))
                {
                    sl.Add("Index", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
                }
                else if (value.Contains("X"))
                {
                    sl.Add("Index", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
                }
                else
                {
                    sl.Add("Index", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
                }
                if (value.Contains("r"))
                {
                    sl.Add("References", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
                }
                else if (value.Contains("R"))
                {
                    sl.Add("References", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
                }
                else
                {
                    sl.Add("References", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
                }
                if (value.Contains("a"))
                {
                    sl.Add("Alter", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES"));
                }
                else if (value.Contains("A"))
                {
                    sl.Add("Alter", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT"));
                }
                else
                {
                    sl.Add("Alter", IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO"));
                }
            }
        }

        /// <summary>
        /// Method to test if the input object and current object are not same
        /// </summary>
        /// <param name="orig"></param>
        /// <returns></returns>
        public override bool IsDirty(Core orig)
        {
            try
            {
                // A missing original, or one that is not a Table, counts as unchanged.
                if (orig == null)
                    return false;

                Table origTable = orig as Table;
                if (origTable == null)
                    return false;

                // Comparing the XML detects changes to columns, keys and constraints. Indexes,
                // triggers and privileges are compared separately below.
                string originalTable = origTable.GetXML();
                string presentTable = this.GetXML();
                
                // The comparison is case-sensitive, so a name that differs only in case makes the
                // table dirty.
                if (string.Compare(originalTable, presentTable, false) != 0)
                {
                    return true;
                }

                DataConn dataconn = (DataConn)Parent;
                // dataconn is passed even when null. The early return for a missing connection
                // comes only after the index and trigger checks.
                if (AreIndexDirty(orig, dataconn))
                {
                    return true;
                }

                //Check whether Triggers are dirty

                if (AreTriggeresDirty(orig, dataconn))
                {
                    return true;
                }

                if (dataconn == null || dataconn.VsConnInst == null)
                {
                    return false;
                }
                //Check whether there are any changes w.r.t Privileges
                //Get statement will be generated only when there is any difference between orig and modified list.
                string privilegesSQL = dataconn.VsConnInst.PrivilegeTableObjectProvider.GetGrantRevokeStatement(origTable.ListOfPrivileges, ListOfPrivileges, origTable);

                // A non-empty GRANT or REVOKE statement from the provider means the privileges
                // differ.
                if (privilegesSQL != null && privilegesSQL.Trim().Length != 0)
                    return true;
               
            }
            catch (Provider.Common.VSCreateDDLException ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(407, 1, ex.StackTrace);
                // If building the DDL fails, the table is reported as dirty so that the change is
                // not lost. Any other error is reported as not dirty.
                return true;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError,
                    "Error in isDirtyMethod:" + e.Message);
                VsaiDB2Trace.FncData(407, 2, "Error in isDirtyMethod:" + e.Message);
                return false;
            }
            return false;
        }
        /// <summary>
        /// Method to test if the input object and current object are not same
        /// </summary>
        /// <param name="orig"></param>
        /// <param name="viewActivated"></param>
        /// <returns></returns>
        public bool IsDirty_perf(Core orig, bool[] viewActivated)
        {
            try
            {
                if (orig == null)
                    return false;

                Table origTable = orig as Table;
                if (origTable == null)
                    return false;

                // Both tables are serialized with the same flags, so hidden sections never cause a
                // difference.
                string origicon_table = origTable.GetXML_perf(viewActivated);
                string newicon_table = this.GetXML_perf(viewActivated);
                if (string.Compare(origicon_table, newicon_table, false) != 0)
                {
                    return true;
                }



                // The flags are read directly, so an array too short for the entries used here
                // throws. The general handler below then reports the table as not dirty.
                DataConn dataconn = (DataConn)Parent;
                // viewActivated must have at least 7 entries. Entries 2 and 3 control the index
                // check, 5 the trigger check and 6 the privilege check.
                if ((viewActivated[2]) || (viewActivated[3]))
                {
                    if (AreIndexDirty(orig, dataconn))
                    {
                        return true;
                    }
                }
                //Check whether Triggers are dirty
                if (viewActivated[5])
                {
                    if (AreTriggeresDirty(orig, dataconn))
                    {
                        return true;
                    }
                }

               
                //Check whether there are any changes w.r.t Privileges

                if (viewActivated[6])
                {
                    // A missing connection ends the check as not dirty only when the privilege
                    // flag is set. Without that flag, the method reaches the final false anyway.
                    if (dataconn == null || dataconn.VsConnInst == null)
                    {
                        return false;
                    }

                    string privilegesSQL = dataconn.VsConnInst.PrivilegeTableObjectProvider.GetGrantRevokeStatement(origTable.ListOfPrivileges, ListOfPrivileges, origTable);

                    if (privilegesSQL != null && privilegesSQL.Trim().Length != 0)
                        return true;
                }
                
               
            }
            catch (Provider.Common.VSCreateDDLException ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(406, 1, ex.StackTrace);
                // A failure while building DDL for the comparison counts as dirty, the same as in
                // IsDirty.
                return true;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DATAOBJECTSERVICES).TraceError,
                    "Error in isDirtyMethod:" + e.Message);
                VsaiDB2Trace.FncData(406, 2, e.StackTrace);
                return false;
            }
            return false;
        }
        #endregion
    }
}
