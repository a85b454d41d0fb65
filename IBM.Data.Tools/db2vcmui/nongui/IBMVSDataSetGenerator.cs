/*
 * Builds a DataSet schema from a sorted list of table names and data adapters, writes it as an
 * .xsd file in the project folder, and can swap the designer's component-tray instance for the
 * project's typed DataSet class. GenerateTheDataSet resolves the name and creates a generator
 * instance holding the adapter list, the name and any existing DataSet. It then calls Generate,
 * which fills one schema per adapter (DB2 select-shape first, FillSchema otherwise), merges them
 * through GetTheDASchema and writes the XSD. The file is then passed to IBMVSCodeBridge, and when
 * addToDesigner is set and the active project is the same project, a typed instance is created and
 * put on the component tray.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;
using System.IO;
using System.Xml;

using EnvDTE;

using IBM.Data.DB2;

using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.db2vcmui.nongui
{
	/// <summary>
	/// Summary description for IBMVSDataSetGenerator.
	/// </summary>
	public class IBMVSDataSetGenerator
    {
        #region Related to regular datasets

        /// <summary>
        /// Keys are table names and values are expected to be DbDataAdapter objects; Generate skips
        /// any entry whose value is not one.
        /// </summary>
        private SortedList      m_tblDataSetList;
        /// <summary>
        /// Backing field for DataSetInstance, whose setter never stores null and always stamps
        /// m_dataSetName on the DataSet.
        /// </summary>
        private DataSet         m_dataSet;
        private string          m_dataSetName;
        /// <summary>
        /// When set, GetTheDASchema merges into this object itself, and Generate copies its
        /// Namespace to the result.
        /// </summary>
        private DataSet         m_existingDataSet;
        public static string    DEFAULT_NAME = "dataSet";


        /// <summary>
        /// Returns null when the adapter or its mapping collection is null, and an empty list when
        /// there are no mappings; otherwise it returns the DataSetTable names in mapping order.
        /// </summary>
        public static ArrayList GetTheListOfTableMappingNames(DbDataAdapter da)
        {
            if(da == null || da.TableMappings == null) return null;

            ArrayList tmpStw = new ArrayList();
            for(int i = 0; i < da.TableMappings.Count; i++)
            {
                string tblName = da.TableMappings[i].DataSetTable;
                tmpStw.Add(tblName);
            }
            return tmpStw;
        }

        public static DataSet GenerateTheDataSet(EnvDTE.Project proj, string dataSetName, 
                                                    DataSet existingDataSet, SortedList selectedTablesAndDAList,
                                                    out string XSDFileName)
        {
            return GenerateTheDataSet(proj, dataSetName, existingDataSet, selectedTablesAndDAList, out XSDFileName, false);
        }

        /// <summary>
        /// A blank name with no existing DataSet returns null with XSDFileName null; a blank name
        /// with an existing DataSet takes the name IBMVSCodeBridge derives from that DataSet's
        /// DataSetName.
        /// </summary>
        public static DataSet GenerateTheDataSet(EnvDTE.Project proj, string dataSetName, 
                                                    DataSet existingDataSet, SortedList selectedTablesAndDAList,
                                                    out string XSDFileName, bool addToDesigner)
        {
            XSDFileName = null;

            if(dataSetName == null || dataSetName.Trim().Length == 0)
            {
                if(existingDataSet == null) return null;
                
                dataSetName = IBMVSCodeBridge.GetTheDataSetNameClass(existingDataSet.DataSetName);
            }
            

            // Change the cursor.
            //
            System.Windows.Forms.Cursor tmpCur = System.Windows.Forms.Cursor.Current;
            // The previous cursor is saved, and each return below restores it first.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            XSDFileName = null;

            // If the project path has no directory part, the process's current directory is used,
            // and Generate writes the XSD there.
            string projDirectory = Path.GetDirectoryName(proj.FullName);
            if (projDirectory == null || projDirectory.Trim().Length == 0)
            {
                projDirectory = Directory.GetCurrentDirectory();
            }

            IBMVSDataSetGenerator dataSetGenerator = new 
                    IBMVSDataSetGenerator(dataSetName, existingDataSet, selectedTablesAndDAList);

            // After this call XSDFileName holds the full path of the written schema, not just the
            // file name.
            DataSet returnedDataSet = dataSetGenerator.Generate(out XSDFileName, projDirectory);

            // A new DataSet gets its XSD added as a project item; an existing one is instead
            // attached to its existing XSD class by DataSet name.
            if (existingDataSet == null)
            {
                // This will just add it to the project.
                //
                IBMVSCodeBridge.AddTheXSDToTheProject(proj, XSDFileName);
            
                if(addToDesigner)
                {
                    // Are we being called from the VS environment?
                    // If we are then we will try to add the components to the XSD and also to the
                    // dataset instance.
                    //
                    IBMVSCodeBridge idDTE;
                
                    idDTE = IBMVSCodeBridge.GetInstance(utilities.Utilities.GetTheDTEInstanceObject());
                    // The bridge is dropped when the active project is not this project, so the
                    // designer is only touched for the project being generated into.
                    if(idDTE != null && idDTE.GetTheCurrentActiveProject() != proj)
                    {
                        idDTE = null;
                    }
                    
                    // The tray is only changed when no component of this type and instance is
                    // already on it.
                    if(idDTE != null && !idDTE.SpecificCompExistsOnTheComponentTray(returnedDataSet.GetType(), returnedDataSet))
                    {
                        string dataSetNameStr = returnedDataSet.DataSetName;
                        ArrayList projectItemArr = new ArrayList();
                        // projectItemArr is filled alongside strArr, and index 0 of each is used
                        // together below; with no matching class, the freshly generated DataSet is
                        // returned as is.
                        ArrayList strArr = idDTE.GetClassOfType(proj, "System.Data.DataSet", dataSetNameStr, projectItemArr);
                        if(strArr.Count == 0)
                        {
                            System.Windows.Forms.Cursor.Current = tmpCur;
                            return returnedDataSet;
                        }
                        
                        string dsClass = (string)strArr[0];
                        
                        // First close the open file's window without saving, otherwise a dialog
                        // will pop up for the user to chose what to do with it.
                        // 
                        // This is essentially whats causing the error dialog
                        // when adding a dataset to a xsd file open on the fly - we will attempt
                        // to open the file ourselves before releasing the lock.
                        //
                        ProjectItem dsProjItem = projectItemArr[0] as ProjectItem;
                        Window dsWindow = null;
                        dsWindow = dsProjItem.Open(EnvDTE.Constants.vsViewKindCode);
                        dsWindow.Close(vsSaveChanges.vsSaveChangesNo); 

                        Type dsClassType;

                        // The class name found in the project is resolved to a type and
                        // instantiated, so from here the caller receives an instance of that class
                        // rather than the DataSet built by Generate.
                        dsClassType = Type.GetType(dsClass);

                        returnedDataSet = (DataSet)Activator.CreateInstance(dsClassType);
                        string dsInstName;
                        // Only the first three characters are lowercased and "1" is appended, e.g.
                        // "OrdersDS" gives "ordersDS1" and "ABCDEF" gives "abcDEF1"; names of
                        // three characters or fewer are lowercased whole, e.g. "DS" gives "ds1".
                        if(dataSetNameStr.Length > 3)
                        {
                            dsInstName = dataSetNameStr.Substring(0, 3).ToLowerInvariant() + 
                                dataSetNameStr.Substring(3) + "1";
                        }
                        else
                        {
                            dsInstName = dataSetNameStr.ToLowerInvariant() + "1";
                        }

                        bool ret = idDTE.ReplaceCompInComponentTray(returnedDataSet, dsInstName, null);
                        if(!ret)
                        {
                            System.Windows.Forms.Cursor.Current = tmpCur;
                            return returnedDataSet;
                        }
                    }
                }
            }
            else
            {
                IBMVSCodeBridge.AddToTheExistingXSDClass(proj, XSDFileName, returnedDataSet.DataSetName);

                if(addToDesigner)
                {
                    // Are we being called from the VS environment?
                    // If we are then we will try to add the components to the XSD and also to the
                    // dataset instance.
                    //
                    IBMVSCodeBridge idDTE;
                    
                    idDTE = IBMVSCodeBridge.GetInstance(utilities.Utilities.GetTheDTEInstanceObject());
                    if(idDTE != null && idDTE.GetTheCurrentActiveProject() != proj)
                    {
                        idDTE = null;
                    }
                    // Unlike the new-DataSet branch, there is no check for an existing tray
                    // component here, so the replacement is always attempted.
                    if(idDTE != null)
                    {
                        
                        string dataSetNameStr = returnedDataSet.DataSetName;
                        ArrayList projectItemArr = new ArrayList();
                        ArrayList strArr = idDTE.GetClassOfType(proj, "System.Data.DataSet", dataSetNameStr, projectItemArr);
                        if(strArr.Count == 0)
                        {
                            System.Windows.Forms.Cursor.Current = tmpCur;
                            return returnedDataSet;
                        }
                        
                        string dsClass = (string)strArr[0];
                        
                        // First close the open file's window without saving, otherwise a dialog
                        // will pop up for the user to chose what to do with it.
                        // 

                        // This is essentially whats causing the error dialog
                        // when adding a dataset to a xsd file open on the fly - we will attempt
                        // to open the file ourselves before releasing the lock.
                        // 
                        ProjectItem dsProjItem = projectItemArr[0] as ProjectItem;
                        Window dsWindow = null;
                        dsWindow = dsProjItem.Open(EnvDTE.Constants.vsViewKindCode);
                        dsWindow.Close(vsSaveChanges.vsSaveChangesNo); 

                        Type dsClassType;
                        dsClassType = Type.GetType(dsClass);

                        returnedDataSet = (DataSet)Activator.CreateInstance(dsClassType);
                        string dsInstName;
                        if(dataSetNameStr.Length > 3)
                        {
                            dsInstName = dataSetNameStr.Substring(0, 3).ToLowerInvariant() + 
                                dataSetNameStr.Substring(3) + "1";
                        }
                        else
                        {
                            dsInstName = dataSetNameStr.ToLowerInvariant() + "1";
                        }

                        bool ret = idDTE.ReplaceCompInComponentTray(returnedDataSet, dsInstName);

                        if(!ret)
                        {
                            System.Windows.Forms.Cursor.Current = tmpCur;
                            return returnedDataSet;
                        }
                    }
                }
            }
            
            System.Windows.Forms.Cursor.Current = tmpCur;
            return returnedDataSet;
        }

        public static bool DAFillSchema(DataSet ds, string selectShapeXml)
        {
            return true;
        }


        /// <summary>
        /// m_dataSetName is assigned before DataSetInstance because the setter reads it; passing
        /// null installs a fresh, empty DataSet with that name.
        /// </summary>
        public IBMVSDataSetGenerator(string dataSetName, DataSet existingDataSet,  
                                SortedList dataSetTblList)
        {
            m_dataSetName = dataSetName;
            DataSetInstance = null;
            m_tblDataSetList = dataSetTblList;
            m_existingDataSet = existingDataSet;
        }


        private string m_xsdString;
        public string XSDString
        {
            get
            {
                return m_xsdString;
            }
            set
            {
                m_xsdString = value;
            }
        }

        /// <summary>
        /// Setting null installs a new empty DataSet, and any assigned DataSet is renamed to the
        /// generator's name.
        /// </summary>
        public DataSet DataSetInstance
        {
            get
            {
                return m_dataSet;
            }
            set
            {
                if(value == null) value = new DataSet();
                m_dataSet = value;
                m_dataSet.DataSetName = m_dataSetName;
            }
        }

        private string GetTableName(string adapterTableName)
        {
            int idx = adapterTableName.LastIndexOf(".");
            if (idx > 0)
            {
                return adapterTableName.Substring(0, idx);
            }
            return adapterTableName;
        }

        /// <summary>
        /// Merges the adapter schemas into the existing dataset, which is changed in place, or into
        /// a new one. It then rebuilds the earlier relations and skips any that cannot be
        /// added.
        /// </summary>
        public DataSet GetTheDASchema(DataSet[] adapterSchemas)
        {
            // The existing DataSet is changed in place rather than copied, so callers holding it
            // see the merged schema.
            DataSet destination;

            if(m_existingDataSet == null)
            {
                destination = new DataSet();
            }
            else
            {
                destination = m_existingDataSet;
            }

            ConstraintCollection constraintColl;
            int i; 

            // The clone keeps the old table and relation structure, without data, so relations can
            // be rebuilt after the tables are replaced.
            DataSet destClone = destination.Clone();
            // Relations and foreign keys are removed first; otherwise removing a table that still
            // takes part in them would throw.
            destination.Relations.Clear();

            foreach (DataTable table in destination.Tables)
            {
                constraintColl = table.Constraints;
                for (i = 0; i < constraintColl.Count; i++)
                {
                    if (constraintColl[i] is ForeignKeyConstraint)
                    {
                        constraintColl.RemoveAt(i);
                        // Stepping back keeps the index on the constraint that shifted into the
                        // removed slot, so none is skipped.
                        i--;
                    }
                }
            }

            // Tables sharing a name with any adapter table are dropped, so Merge takes the
            // adapter's shape instead of blending it into the old columns.
            foreach (DataSet dataSet in adapterSchemas)
            {
                foreach (DataTable table in dataSet.Tables)
                {
                    if (destination.Tables.Contains(table.TableName))
                    {
                        destination.Tables[table.TableName].Constraints.Clear();
                        destination.Tables.Remove(table.TableName);
                    }
                }
            }

            foreach (DataSet dataSet in adapterSchemas)
            {
                // Schemas are merged in array order, so a later adapter's definition of the same
                // table merges on top of an earlier one.
                destination.Merge(dataSet);
            }

            // Each old relation is recreated by matching table and column names. It is skipped if
            // a table is gone, a column is missing, or Add throws; for example, a relation on
            // Orders.CustId is lost if the new Orders schema has no CustId column.
            for (i = 0; i < destClone.Relations.Count; i++)
            {
                DataRelation    relation        = destClone.Relations[i];
                DataColumnCollection dsPC = null, dsCC = null;
                string          parentTblName   = relation.ParentTable.TableName;
                string          childTblName    = relation.ChildTable.TableName;
                try
                {
                    // The table indexer returns null for an unknown name, so reading Columns
                    // throws and the catch moves to the next relation.
                    dsPC = destination.Tables[parentTblName].Columns;
                    dsCC = destination.Tables[childTblName].Columns;
                }
                catch (Exception )
                {
                    continue;
                }

                DataColumn[] pCols = relation.ParentColumns;
                DataColumn[] cCols = relation.ChildColumns;
                // Child columns are only searched when every parent column was found.
                DataColumn[] newParentCols = FindColumns(dsPC, pCols);
                if(newParentCols != null)
                {
                    DataColumn[] newChildCols = FindColumns(dsCC, cCols);
                    if (newChildCols == null) continue;

                    DataRelation newRelation = null;
                    try
                    {
                        newRelation = new DataRelation(relation.RelationName, 
                                    newParentCols, newChildCols);
                        destination.Relations.Add(newRelation);
                    }
                    catch (Exception ex)
                    {
                        string msg = ex.Message;

                        continue;
                    }
                }
            }
            return destination;
        }

        /// <summary>
        /// Returns columns in the same order as srcColumns, or null as soon as any one has no name
        /// match.
        /// </summary>
        private DataColumn[] FindColumns(DataColumnCollection destColumns,
            DataColumn[] srcColumns)
        {
            DataColumn[] returnColumns = new DataColumn[srcColumns.Length];

            for (int i = 0; i < srcColumns.Length; i++)
            {
                returnColumns[i] = FindColumn(destColumns, srcColumns[i]);
                if (returnColumns[i] == null)
                {
                    return null;
                }
            }

            return returnColumns;
        }

        private DataColumn FindColumn(DataColumnCollection columns,
            DataColumn column)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                // String.Compare without options is case-sensitive, so "Id" does not match "ID".
                if (String.Compare(columns[i].ColumnName, column.ColumnName) == 0)
                {
                    return columns[i];
                }
            }
            return null;
        }

        public DataSet Generate(out string flName, string projDirectory)
        {
            // The bare file name is used in the namespace of a new DataSet before it is combined
            // with the project directory below.
            flName = m_dataSetName + ".xsd";

            System.Collections.IEnumerator tables = m_tblDataSetList.Keys.GetEnumerator();
            DbDataAdapter dbDa;
            string tblName;
            // The array is sized to every list entry, while j counts only the entries that are
            // adapters.
            DataSet [] adapterSchemas = new DataSet[m_tblDataSetList.Count];

            int j = 0;
            while(tables.MoveNext())
            {
                tblName = (string)tables.Current;
                dbDa = m_tblDataSetList[tblName] as DbDataAdapter;
                if(dbDa != null)
                {
                    adapterSchemas[j] = new DataSet(m_dataSetName);
                    // The DB2 select-shape path is tried first; a non-DB2 adapter or a shape with
                    // no tables falls back to the adapter's FillSchema with mapped names.
                    if(!DB2FillSchema(dbDa, adapterSchemas[j]))
                    {
                        dbDa.FillSchema(adapterSchemas[j], SchemaType.Mapped);
                    }
                    j++;
                }
            }
            // Going through the setter renames the merged DataSet, including an existing one, to
            // m_dataSetName.
            DataSetInstance = GetTheDASchema(adapterSchemas);
            if(m_existingDataSet == null)
            {
                // A new DataSet gets a namespace made of a fixed prefix plus the .xsd file name,
                // e.g. "Orders.xsd" for the name "Orders".
                DataSetInstance.Namespace = "http://www.tempuri.org/" + flName;
            }
            else
            {
				DataSetInstance.Namespace = m_existingDataSet.Namespace;
            }
            flName = Path.Combine(projDirectory, flName);
            // The schema is written to projDirectory under the DataSet name, replacing any file
            // already at that path.
            DataSetInstance.WriteXmlSchema(flName);
            
            return DataSetInstance;
        }
        /// <summary>
        /// Returns false when the adapter is not a DB2DataAdapter or its SelectShape yields no
        /// tables; the caller then falls back to FillSchema.
        /// </summary>
        public bool DB2FillSchema(DbDataAdapter da, DataSet dataSet)
        {
            DB2DataAdapter db2da = da as DB2DataAdapter;
            if (db2da == null) return false;

            String xml = db2da.SelectShape;
            XmlNode fullNode;
            ArrayList allTables = DB2DAWizard.TblMappingObjectsFromXML(xml, out fullNode);
            if(allTables == null || allTables.Count == 0)
            {
                return false;
            }

            utilities.Utilities.GetChildNodeToString(fullNode, "DA_SELECT_STMNT");
            foreach(DataMapTableObject dataMapTableObj in allTables)
            {
                // Create a DataTable 
                //
                DataTable dtbl = new DataTable(dataMapTableObj.m_tableName);
                // Each mapped column takes its name and caption from TargetName, its null rule
                // from Nullable, and its .NET type from the DB2 type mapping.
                foreach(DataMapColumnObject dataMapObj in dataMapTableObj.ListOfColumns)
                {
                    DataColumn dc = new DataColumn();
                    dc.ColumnName = dataMapObj.TargetName;
                    dc.Caption = dataMapObj.TargetName;
                    dc.AllowDBNull = dataMapObj.Nullable;
                    dc.DataType = IBMDB2DataType.GetVSSystemEquivDataType(dataMapObj.DType.Type);

                    // Add the column to the table /datatable/.
                    //
                    dtbl.Columns.Add(dc);
                }
                // finally add the table to the dataset.
                //
                dataSet.Tables.Add(dtbl);

            }
            return true;
        }   

        #endregion
	}
}
