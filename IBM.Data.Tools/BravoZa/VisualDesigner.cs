/*
 * Turns index and trigger catalog XML into ListOfIndexes and ListOfTriggers and settles pending
 * trigger sub-actions after they are applied. It also compares this table with another TableObject
 * to decide whether indexes or triggers changed. GetDependencies builds a copy whose column and
 * trigger collections are separate from this object's, using CloneColumns and CloneTriggers. The
 * platform checks read the DBPLATFORMNAME value from the XML held by the parent SchemaNode. Most
 * methods catch every exception and only trace it, so failures show up as empty lists, empty
 * strings or false results instead of thrown errors.
 */
using System;
using System.Xml;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.BravoZa
{
    public class TableObject : ServerObject
    {
        public static int MaxIndexCount = 10;
        public static int MaxTriggerCount = 18;
        public static int MaxNameLength = 128;

        // define variables
        protected SortedList ColumnsByName;
        protected string TableName;
        protected string SchemaName;
        private List<ITrigger> m_ListOfTriggers;
        /// <summary>
        /// Unlike the trigger list, neither constructor creates this list, so it stays null until
        /// LoadIndexes creates it or ListOfIndexes is assigned. HasIndexChanges on a fresh object
        /// therefore reaches a null list and returns false through its catch.
        /// </summary>
        private List<IIndex> m_ListOfIndexes;

        public TableObject()
            : base()
        {
            ColumnsByName = new SortedList();
            m_ListOfTriggers = new List<ITrigger>();
        }

        public TableObject(Core _Core)
            : base(_Core)
        {
            ColumnsByName = new SortedList();
            m_ListOfTriggers = new List<ITrigger>();
        }

        public List<ITrigger> ListOfTriggers
        {
            get { return m_ListOfTriggers; }
            set { m_ListOfTriggers = value; }
        }

        public List<IIndex> ListOfIndexes
        {
            get { return m_ListOfIndexes; }
            set { m_ListOfIndexes = value; }
        }

        public virtual string GetSchemaName()
        {
            return SchemaName;
        }

        public virtual void SetSchemaName(string value)
        {
            SchemaName = value;
        }

        public virtual string GetTableName()
        {
            return TableName;
        }

        public virtual void SetTableName(string value)
        {
            TableName = value;
        }

        /// <summary>
        /// Values may be Core column objects or strings, the two kinds CloneColumns handles;
        /// BuildColumnList uses only the Core ones.
        /// </summary>
        public virtual SortedList ListOfColumns
        {
            get { 
                return ColumnsByName; 
            }
            set { 
                ColumnsByName = value;
            }
        }

        public bool IsLuwPlatform()
        {
            // Parent must be a SchemaNode that carries an XML node. Otherwise, or when the lookup
            // returns null, the method reports false.
            SchemaNode schemaNode = base.Parent as SchemaNode;
            if (schemaNode != null && schemaNode.Node != null) {
                string platform = SqlPatternBuilder.GetNodeValue(schemaNode.Node, ".", "DBPLATFORMNAME");
                if (platform != null) {
                    // This is an exact, case-sensitive string match against the text of the enum
                    // member, so a value that differs only in case gives false.
                    return IBM.Data.Tools.db2vcxml.DbPlatformName.DB2_LUW.ToString().Equals(platform);
                }
            }
            return false;
        }

        public bool IsZosPlatform()
        {
            SchemaNode schemaNode = base.Parent as SchemaNode;
            if (schemaNode != null && schemaNode.Node != null) {
                string platform = SqlPatternBuilder.GetNodeValue(schemaNode.Node, ".", "DBPLATFORMNAME");
                if (platform != null) {
                    // Same lookup and exact comparison as IsLuwPlatform, against
                    // DbPlatformName.DB2_ZOS.
                    return IBM.Data.Tools.db2vcxml.DbPlatformName.DB2_ZOS.ToString().Equals(platform);
                }
            }
            return false;
        }

        private static string ToXPathLiteral(string value)
        {
            if (value == null)
            {
                value = "";
            }
            if (value.IndexOf('\'') < 0)
            {
                return "'" + value + "'";
            }
            if (value.IndexOf('"') < 0)
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        public void LoadIndexes(string strIndex)
        {
            try
            {
                // The set is local to this call, so duplicate names are filtered only within one
                // XML string. Indexes already in ListOfIndexes from earlier calls are kept, and
                // new ones are appended after them.
                SortedList Sortedmyindex = new SortedList();
                // Blank input leaves ListOfIndexes as it was, including null.
                if (strIndex == null || strIndex.Trim().Length == 0)
                {
                    return;
                }
                else
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // A null resolver stops LoadXml from fetching external DTDs or entities
                    // referenced by the string.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(strIndex);
                  
                    // Each INDEX element carries one column of one index, so a multi-column index
                    // appears as several INDEX elements that share an INDNAME. Every one of them
                    // is visited here.
                    XmlNodeList allindex = xmlDoc.SelectNodes("//INDEX");
                    
                                 
                    if (allindex == null || allindex.Count == 0)
                    {
                        return ;
                    }
                    else
                    {
                        
                        IEnumerator myenum = allindex.GetEnumerator();
                        IndexDefinition u = null;

                        while (myenum.MoveNext())
                        {
                            XmlNode object1 = myenum.Current as XmlNode;
                            if (object1 == null)
                            {
                                continue;
                            }
                            else
                            {
                                u = new IndexDefinition();
                                // New definitions start with sub-action NONE, which
                                // HasIndexChanges treats as unchanged.
                                u.SetSubAction(ACTION_FLAG.NONE.ToString());
                                if (object1.SelectSingleNode("INDNAME") != null)
                                {
                                    u.Name = object1.SelectSingleNode("INDNAME").InnerXml;
                                }
                                if (object1.SelectSingleNode("INDSCHEMA") != null)
                                {
                                    // The INDSCHEMA text is stored through Definition and then
                                    // copied from there as the creator.
                                    u.Definition(object1.SelectSingleNode("INDSCHEMA").InnerXml);
                                    u.SetCreator(u.Definition());
                                }
                                if (object1.SelectSingleNode("PCTFREE") != null)
                                {
                                    u.Tablespace(object1.SelectSingleNode("PCTFREE").InnerXml);
                                }
                                if (object1.SelectSingleNode("MINPCTUSED") != null)
                                {
                                    u.Partitioning(object1.SelectSingleNode("MINPCTUSED").InnerXml);

                                }
                                if (object1.SelectSingleNode("USER_DEFINED") != null)
                                {
                                    // A USER_DEFINED value of exactly "1" gives IsClustered(false)
                                    // and any other text gives true; a missing element leaves it
                                    // unset. A UNIQUERULE of P later forces true.
                                    if (object1.SelectSingleNode("USER_DEFINED").InnerXml == "1")
                                    {
                                        u.IsClustered(false);
                                    }
                                    else
                                    {
                                        u.IsClustered(true);
                                    }
                                }
                                // An empty default lets a missing element fall through both checks
                                // below. Y and N, case-insensitive after trimming, set
                                // IsSystemDefined to true or false; any other value leaves it
                                // unset.
                                string strReverseScan = "";
                                if (object1.SelectSingleNode("REVERSE_SCANS") != null)
                                {
                                    strReverseScan = object1.SelectSingleNode("REVERSE_SCANS").InnerXml;
                                }
                                if (strReverseScan.Trim().ToUpper() == "N")
                                {
                                    u.IsSystemDefined(false);
                                }
                                else if (strReverseScan.Trim().ToUpper() == "Y")
                                {
                                    u.IsSystemDefined(true);
                                }

                                string strIndexType = "";
                                if (object1.SelectSingleNode("PATTERN") != null)
                                {
                                    u.Alias(object1.SelectSingleNode("PATTERN").InnerXml);
                                }

                                if (object1.SelectSingleNode("DATATYPE") != null)
                                {
                                   u.Description(object1.SelectSingleNode("DATATYPE").InnerXml);
                                }

                                if (object1.SelectSingleNode("INDEXTYPE") != null)
                                {
                                    strIndexType = object1.SelectSingleNode("INDEXTYPE").InnerXml;
                                }
                                else
                                {
                                    // Without an INDEXTYPE element the index is taken as
                                    // relational and not partitioned. The replacement text then
                                    // matches none of the codes checked below.
                                    strIndexType = "Relational Index";
                                    u.Table(strIndexType);
                                    u.IsPartitioned(false);
                                }

                                // REG maps to relational and not partitioned, CLUS to relational
                                // and partitioned, and XVIL to the XML index label with
                                // IsPartitioned untouched. Unknown codes set neither Table nor
                                // IsPartitioned.
                                if (strIndexType.Trim().ToUpper() == "REG")
                                {
                                    strIndexType = "Relational Index";
                                    u.Table(strIndexType);
                                    u.IsPartitioned(false);
                                }
                                else if (strIndexType.Trim().ToUpper() == "CLUS")
                                {
                                    strIndexType = "Relational Index";
                                    u.Table(strIndexType);
                                    u.IsPartitioned(true);
                                }
                                else if (strIndexType.Trim().ToUpper() == "XVIL")
                                {
                                    strIndexType = "XML Index";
                                    u.Table(strIndexType);
                                }

                                // When present, CLUSTERING overrides the IsPartitioned value
                                // chosen from INDEXTYPE. For example, INDEXTYPE CLUS with
                                // CLUSTERING N ends with IsPartitioned false.
                                if (object1.SelectSingleNode("CLUSTERING") != null)
                                {
                                    if (object1.SelectSingleNode("CLUSTERING").InnerXml.ToUpper() == "Y")
                                    {
                                        u.IsPartitioned(true);
                                    }
                                    else
                                    {
                                        u.IsPartitioned(false);
                                    }
                                }

                                string strUniqueRule = "";
                                if (object1.SelectSingleNode("UNIQUERULE") != null)
                                {
                                    strUniqueRule = object1.SelectSingleNode("UNIQUERULE").InnerXml;
                                }
                                // UNIQUERULE U or P sets IsEnabled true, and anything else sets it
                                // false. P also sets IsClustered true, overriding USER_DEFINED, so
                                // USER_DEFINED 1 with UNIQUERULE P ends clustered.
                                if (strUniqueRule.Trim().ToUpper() == "U")
                                {
                                    u.IsEnabled(true);
                                }
                                else
                                {
                                    u.IsEnabled(false);
                                }
                                if (strUniqueRule.Trim().ToUpper() == "P")
                                {
                                    u.IsEnabled(true);
                                    u.IsClustered(true);
                                }

                                if (object1.SelectSingleNode("REMARKS") != null)
                                {
                                    u.Comment = object1.SelectSingleNode("REMARKS").InnerXml;
                                }
                                // Collects every INDEX element with this name, including the
                                // current one, to build the column grid. For three elements named
                                // IX1 with columns A, B and C, each visit builds a three-row
                                // table, but the duplicate check below keeps only the first.
                                XmlNodeList allColumns = xmlDoc.SelectNodes("//INDEX[INDNAME=" + ToXPathLiteral(u.Name) + "]");
                                if (allColumns == null || allColumns.Count == 0)
                                {
                                    // An empty result ends the whole method, so later INDEX
                                    // elements are not processed.
                                    return ;
                                }
                                else
                                {
                                    IEnumerator colenum = allColumns.GetEnumerator();
                                    DataTable dttemp = new DataTable();
                                    // Each row built below holds name, data type and order, in the
                                    // same order as these three resource-named columns.
                                    dttemp.Columns.Add(ResourceStrings.loadString("COL_SEL_WGT_NAME"), typeof(string));
                                    dttemp.Columns.Add(ResourceStrings.loadString("COL_SEL_WGT_DATATYPE"), typeof(string));
                                    dttemp.Columns.Add(ResourceStrings.loadString("COL_SEL_WGT_ORDER"), typeof(string));
                                    u.Columns(dttemp);
                                    while (colenum.MoveNext())
                                    {
                                        object[] o = new object[3];
                                        XmlNode column2 = colenum.Current as XmlNode;
                               

                                    if (column2 != null)
                                    {
                                     
                                        if (column2.SelectSingleNode("COLNAME") != null)
                                        {
                                            // Column names pass through FormatModelIdentifier
                                            // before they are stored. A missing COLNAME or
                                            // TYPENAME leaves that cell null.
                                            o[0] = SQLIdentifierFormatter.FormatModelIdentifier(column2.SelectSingleNode("COLNAME").InnerXml);
                        
                                        } 
                                        if (column2.SelectSingleNode("TYPENAME") != null)
                                        {
                                            o[1] = column2.SelectSingleNode("TYPENAME").InnerXml;
                                        }
                                        string colOrder = "";
                                        if (column2.SelectSingleNode("COLORDER") != null)
                                        {
                                            colOrder = column2.SelectSingleNode("COLORDER").InnerXml;
                                        }
                                        // COLORDER A or D becomes the localized ascending or
                                        // descending label. Any other code leaves the order cell
                                        // null.
                                        if (colOrder.Trim().ToUpper() == "A")
                                        {
                                            o[2] = ResourceStrings.loadString("COL_SEL_WGT_ASC");
                                        }
                                        else if (colOrder.Trim().ToUpper() == "D")
                                        {
                                            o[2] = ResourceStrings.loadString("COL_SEL_WGT_DESC");
                                        }
                                        dttemp.Rows.Add(o);
                                    }
                                    }
                                }

                                // The first occurrence of a name wins. Later INDEX elements with
                                // the same INDNAME were already included in its column grid.
                                if (ListOfIndexes != null)
                                {
                                    if (!(Sortedmyindex.ContainsKey(u.Name)))
                                    {
                                        this.ListOfIndexes.Add(u); 
                                        Sortedmyindex.Add(u.Name, u);                                         
                                    }
                                }
                                else
                                {
                                    // Creates the list on the first load, because the constructors
                                    // leave it null.
                                    m_ListOfIndexes = new List<IIndex>();
                                    this.ListOfIndexes.Add(u);
                                    Sortedmyindex.Add(u.Name, u);
                                }
                            }

                        }

                        return ;
                    }
                    
                }
            }
            catch (System.Exception ex)
            {
                // Any parse or lookup failure is shown to the user in a message box rather than
                // traced. Indexes added before the failure stay in the list.
                MessageBox.Show(ex.Message);
            }
        }

        public void LoadTriggers(string strTrigger, DataConn dataConn, DesignerOpenMode designerOpenMode)
        {
            try
            {
                // Blank input returns before the clear below, so previously loaded triggers
                // remain.
                if (strTrigger == null || strTrigger.Trim().Length == 0)
                {
                    return;
                }

                if (this.ListOfTriggers != null)
                {
                    // The list is cleared before the mode check, so the unsupported-feature return
                    // below leaves it empty.
                    this.ListOfTriggers.Clear();
                }

                // In Altering mode, a connection whose provider lacks TriggerEnableDisable support
                // yields no triggers. A null connection or a null connection instance skips this
                // check, and loading proceeds.
                if (designerOpenMode.Equals(DesignerOpenMode.Altering))
                {
                    if (dataConn != null && dataConn.VsConnInst != null
                             && !dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.TriggerEnableDisable))
                    {
                        return;
                    }
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(strTrigger);

                // The path is relative to the document, so only TRIGGER children of a root element
                // named TRIGGERS are read.
                XmlNodeList triggerlist = xmlDoc.SelectNodes("TRIGGERS/TRIGGER");
                    
                //set the xml model into trigger object.
                IEnumerator myenum = triggerlist.GetEnumerator();
                Trigger trigger = null;
                while (myenum.MoveNext())
                {
                    XmlNode triggerXml = myenum.Current as XmlNode;
                    if (triggerXml == null)
                        continue;

                    trigger = new Trigger();
                    trigger.LoadXml(triggerXml, designerOpenMode);
                    // Table name and creator are passed to each trigger only when they are
                    // non-blank; otherwise whatever trigger.LoadXml set is kept.
                    if (this.Name != null && this.Name.Trim().Length > 0)
                        trigger.SetTableName(this.Name);

                    if (this.GetCreator() != null && this.GetCreator().Trim().Length > 0)
                        trigger.SetTableCreator(this.GetCreator());

                    // This throws if ListOfTriggers was set to null. The catch only traces it, so
                    // no triggers are loaded.
                    this.ListOfTriggers.Add(trigger);

                }// end while
            }
            catch (System.Exception ex)
            {
                // Failures are traced but not shown to the user. Triggers added before the failure
                // remain in the list.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DBObject).TraceError, ex.StackTrace);
            }
        } 

        public void AppendTriggerXml(XmlDocument xmlDoc, XmlNode parentNode)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.XmlModel).TraceInfo);
                if (this.ListOfTriggers == null || this.ListOfTriggers.Count == 0)
                {
                    return;
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.XmlModel).TraceError, "Error in GetXML for Table - Triggers");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.XmlModel).TraceError, ex.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.XmlModel).TraceInfo);
        }

        public void ProcessTriggerActions()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.Designer).TraceInfo);
            try
            {
                //get the cached triggers
                List<ITrigger> cachedTriggers = this.ListOfTriggers;
                // The count is cached, so it must be decremented with each removal to stay within
                // the shrinking list.
                int triggerCount = cachedTriggers.Count;
                for (int i = 0; i < triggerCount; i++ ) {

                    // An element that is not a Trigger becomes null here. The resulting exception
                    // ends the pass and leaves later entries unprocessed.
                    Trigger trigger = cachedTriggers[i] as Trigger;
                    // cachedTriggers is ListOfTriggers itself, so dropped triggers are removed
                    // from the table's own list.
                    if (trigger.GetSubAction() == ACTION_FLAG.DROP.ToString()) {
                        //it means this trigger is going to be dropped, remove it from the trigger list
                        cachedTriggers.Remove(trigger);
                        //cause the index move backward
                        i--;
                        // Example: for the list [A with DROP, B with CREATE], A is removed, i
                        // becomes -1 and triggerCount becomes 1. The loop then visits index 0
                        // again and processes B.
                        triggerCount--;
                        continue;
                    }

                    // CREATE and REORDER are settled to NONE, and a non-blank body is copied into
                    // the condition. A null or blank body leaves the condition as it was, and
                    // other sub-actions are left unchanged.
                    if (trigger.GetSubAction().Equals(ACTION_FLAG.CREATE.ToString())
                        || trigger.GetSubAction().Equals(ACTION_FLAG.REORDER.ToString()))
                    {
                        trigger.SetSubAction(ACTION_FLAG.NONE.ToString());
                        if (trigger.GetBody() != null) {
                            if (trigger.GetBody().Trim().Length > 0) {
                                trigger.SetCondition(trigger.GetBody());
                            }
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Designer).TraceError, ex.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.Designer).TraceInfo);
        }//end

        public bool HasIndexChanges(Core obj, DataConn dataConn)
        {
            bool bResult = false;

            try
            {
                // When obj is a TableObject with an index list, only this table's own indexes are
                // inspected; the other table's entries are not compared. Any sub-action other than
                // NONE, compared case-insensitively, counts as a change.
                TableObject table = obj as TableObject;

                if (table != null && table.ListOfIndexes != null)
                {
                    IEnumerator myenum = this.ListOfIndexes.GetEnumerator();
                    IndexDefinition tmp;
                    while (myenum.MoveNext())
                    {
                        tmp = (IndexDefinition)myenum.Current;

                        if (tmp.GetSubAction().ToUpper() != ACTION_FLAG.NONE.ToString().ToUpper())
                        {
                            return true;
                        }
                    }
                }
                else if (this.ListOfIndexes.Count > 0)
                {
                    // Reached when obj is not a TableObject or has no index list; then any current
                    // index counts as a change.
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Visual_Intereaction).TraceError, ex.StackTrace);

            }
            // False when nothing differs, or when an exception, such as a null current index list,
            // was traced.
            return bResult;
        }

        public bool HasTriggerChanges(Core obj, DataConn dataConn)
        {
            bool bResult = false;

            // A null comparison object, or a connection without a trigger provider, always reports
            // no change.
            if (obj == null)
            {
                return bResult;
            }

            if ((dataConn == null) || (dataConn.VsConnInst == null) || (dataConn.VsConnInst.TriggerObjectProvider == null)) {
                return bResult;
            }

            try
            {
                TableObject table = obj as TableObject;
                string ddl = null;
                if (table != null)
                {
                    // A differing trigger count is reported as a change without generating any
                    // DDL.
                    if (table.ListOfTriggers.Count != ListOfTriggers.Count) {
                        return true;
                    }

                    //generate the DDL
                    ddl = dataConn.VsConnInst.TriggerObjectProvider.GenerateAlterStatement(table.ListOfTriggers, this.ListOfTriggers);
                }
                // Otherwise the provider's alter DDL, built with the other table's triggers first
                // and this table's second, decides: any non-blank statement means a change. If obj
                // is not a TableObject, ddl stays null and the result is false.
                if (ddl != null && ddl.Trim().Length > 0)
                {
                    bResult = true;
                }
            }catch (System.Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DBObject).TraceError, ex.StackTrace);
            }
            return bResult;
        }

        /// <summary>
        /// Copies the objects in the source list <paramref name="A_0" /> to the A_1 list.
        /// </summary>
        /// <param name="A_0">
        /// Specifies the list whose objects you want to copy into the A_1 list.
        /// </param>
        /// <param name="A_1">
        /// Specifies the list that contains the objects.
        /// </param>
        public static void CloneTriggers(List<ITrigger> A_0, out List<ITrigger> A_1)
        {
            // The output is assigned even after a failure, so it may hold only the triggers cloned
            // before an exception. It is empty when A_0 is null.
            List<ITrigger> newTriggerList = new List<ITrigger>();
            try
            {
                for (int i = 0; i < A_0.Count; i++) // loop through the list of objects
                {

                    // Each element must be a Trigger; any other entry gives null here and ends the
                    // copy through the catch.
                    Trigger trigger = A_0[i] as Trigger; // get the old trigger

                    Trigger newTrigger = (Trigger)trigger.Clone(); // clone the old trigger into a new trigger
                    newTriggerList.Add(newTrigger); // add the new trigger to the new trigger list


                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DBObject).TraceError, ex.StackTrace);
            }
            A_1 = newTriggerList; // specify the new trigger list

        }

        /// <summary>
        /// Copies the objects in the source list <paramref name="A_0" /> to the A_1 list.
        /// </summary>
        /// <param name="A_0">
        /// Specifies the list whose objects you want to copy into the A_1 list.
        /// </param>
        /// <param name="A_1">
        /// Specifies the list that contains the objects.
        /// </param>
        public static void CloneColumns(SortedList A_0, out SortedList A_1)
        {
            // The output is assigned even after a failure, so it holds only the entries copied
            // before the exception. It is empty when A_0 is null.
            SortedList newSortedList = new SortedList();
            try
            {
                IEnumerator myenum = A_0.Keys.GetEnumerator();
                while (myenum.MoveNext())
                {
                    Object obj = A_0[myenum.Current];
                    // Core values are replaced by their Clone result under the same key.
                    // Everything else is cast to string, so a null value is copied as null, but a
                    // value of any other type throws and stops the copy.
                    if (obj is Core){
                        Core coreObj = obj as Core;
                        Core newCore = coreObj.Clone();
                        newSortedList.Add(myenum.Current, newCore);
                    }else{
                        String str = (String)obj;
                        newSortedList.Add(myenum.Current, str);
                    }
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DBObject).TraceError, ex.StackTrace);
            }
            A_1 = newSortedList; // specify the new list

        }

        /// <summary>
        /// Builds the copy through base.Clone, then gives it its own column list and trigger list
        /// built by CloneColumns and CloneTriggers. Changes to those collections in the copy
        /// therefore leave this object's collections untouched. The empty instances assigned first
        /// are replaced through the out arguments, and ListOfIndexes is not rebuilt here.
        /// </summary>
        public override Core GetDependencies()
        {
            // base.Clone must return a TableObject; otherwise tab is null and the next line
            // throws.
            TableObject tab = base.Clone() as TableObject;
            tab.ColumnsByName = new SortedList();
            CloneColumns(ColumnsByName, out tab.ColumnsByName);
            tab.m_ListOfTriggers = new List<ITrigger>();
            CloneTriggers(m_ListOfTriggers, out tab.m_ListOfTriggers);
            return tab;

        }

        public string BuildColumnList()
        {
            string strColumnList = "";
            try
            {
                if (ColumnsByName != null)
                {
                
                    // Keys are enumerated in SortedList key order, so columns appear sorted by
                    // key, not in the order they were added.
                    IEnumerator myenum1 = ColumnsByName.Keys.GetEnumerator();


                    while (myenum1.MoveNext())
                    {
                        string strColumnName = "";
                        // String values and any other non-Core entries are skipped.
                        Core c = ColumnsByName[myenum1.Current] as Core;
                        if (c == null)
                        {
                            continue;
                        }
                        strColumnName = c.Name ;
                        
                        strColumnList = strColumnList + strColumnName + ", ";
                    }
                }

                if (strColumnList.Length > 0)
                {
                    // Drops the trailing separator. Keys whose columns are named ID and NAME give
                    // "ID, NAME, ", which becomes "ID, NAME"; no Core columns give an empty
                    // string.
                    strColumnList = strColumnList.Substring(0, strColumnList.Length - 2);
                }
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DBObject).TraceError, ex.StackTrace);
            }
            return strColumnList;

        }
    }
}

namespace IBM.Data.Tools.BravoZa
{
    [Guid("BEF2CDB7-F0DD-4064-BDFD-42A54F3C5515")]
    public class SchemaNode : Core
    {
        /// <summary>
        /// IsLuwPlatform and IsZosPlatform read the DBPLATFORMNAME value from this node and return
        /// false while it is null.
        /// </summary>
        public XmlNode Node = null;

        public SchemaNode()
        {
        }
    }
}
