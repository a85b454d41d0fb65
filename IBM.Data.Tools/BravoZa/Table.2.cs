using System;
using System.Data;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.ModelExtension.Common;

#if STANDALONE
using IServerCore = System.Object;
#else
using IServerCore = IBM.Data.Tools.Core.ICoreInterface;
#endif
namespace IBM.Data.Tools.BravoZa
{
    public partial class Table : TableObject, ITable
    {
        public static int NameCounter = 1;
        public enum ORDER_TYPES : int
        {
            Ascending,
            DESC
        }
        public PrimaryKey PrimaryKey;
        bool specialFeatureSupported;
        public System.Collections.SortedList UniqueKeys;
        public System.Collections.SortedList ForeignKeys;
        public System.Collections.SortedList Indexes;
        public System.Collections.SortedList CheckConstraints;
        IPrimaryKey ITable.PrimaryKeyProp {
            get { return PrimaryKey; }
            set { PrimaryKey = (PrimaryKey) value; }
        }

        SortedList ITable.UniqueKeyListProp {
            get { return UniqueKeys; }
            set { UniqueKeys = value; }
        }

        SortedList  ITable.ForeignKeyListProp {
            get { return ForeignKeys; }
            set { ForeignKeys = value; }
        }

        SortedList ITable.IndexListProp {
            get { return Indexes; }
            set { Indexes = value; }
        } 

        SortedList ITable.CheckConstraintListProp {
            get { return CheckConstraints; }
            set { CheckConstraints = value; }
        }

        public Table()
        {
            UniqueKeys = new System.Collections.SortedList();
            ForeignKeys = new System.Collections.SortedList();
            CheckConstraints = new System.Collections.SortedList();
            Indexes = new System.Collections.SortedList();
        }
        protected string comment = null;
        protected string tableSpace = VSTable.DEFAULT_TABLESPACE;


        string ITable.TableSpace
        {
            get { return tableSpace; }
            set
            {
                if ((value == null))
                {
                    tableSpace = null;
                    return;
                }
                if (value.Trim().Length == 0)
                {
                    tableSpace = null;
                    return;
                }
                tableSpace = SqlPatternBuilder.c(value);
            }
        }
        public System.String  GetComment()
        {
            return comment;
        }

        public void SetComment(System.String A_0)
        {
            if ((A_0 == null))
            {
                comment = null;
                return;
            }
            if (A_0.Trim().Length == 0)
            {
                comment = null;
                return;
            }
            comment = SqlPatternBuilder.c(A_0);
        }

        //methods overridden from Core
        public override string ProcessTriggerActions()
        {
            string returnXML = "";

            XmlDocument objDoc = new XmlDocument();

            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                XmlElement objRoot = objDoc.CreateElement("NewDataSet");
                objDoc.AppendChild(objRoot);

                //add the main object explorer node
                XmlNode objTableNode = null;
                objTableNode = createAndAppendNode(objDoc, "TABLE", objRoot);
                if (((null == objTableNode)))
                    return returnXML;

                XmlNode objChildNode = null;

                //This node is needed by the propertyvalidation mechanism,Do not remove
                objChildNode = createAndAppendNode(objDoc, "TABNAME", objTableNode);
                if (((null != objChildNode)))
                    objChildNode.InnerText = Name;

                //This node is needed by the propertyvalidation mechanism. Do not remove
                objChildNode = null;
                objChildNode = createAndAppendNode(objDoc, "TBSPACE", objTableNode);
                if (((null != objChildNode)))
                    objChildNode.InnerText = ((ITable)this).TableSpace;

                //This node is needed by the propertyvalidation mechanism.Do not remove
                objChildNode = null;
                objChildNode = createAndAppendNode(objDoc, "TABSCHEMA", objTableNode);
                if (((null != objChildNode)))
                    objChildNode.InnerText = GetSchema();

                //This node is needed by the propertyvalidation mechanism.Do not remove
                objChildNode = null;
                objChildNode = createAndAppendNode(objDoc, "REMARKS", objTableNode);
                if (((null != objChildNode)))
                    objChildNode.InnerText = Comment;

                //These node must be created even if they do not have any values.The windows controls use this node
                //to populate the XML DocumentElement.If this node is not present, the controls will NOT be able to get
                //the XML and display it.

                //populate the table's column sub-node
                processTableColumns(objDoc, objTableNode);

                //populate the Primary keys sub-node
                processPrimaryKeys(objDoc, objTableNode);

                //populate the Uniquekeys sub-node
                processUniqueKeys(objDoc, objTableNode);

                //populate the Foreign keys sub-node
                processForeignKeys(objDoc, objTableNode);

                //populate the Check constraints sub-node
                processCheckConstraints(objDoc, objTableNode);


                returnXML = objDoc.OuterXml;

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in GetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }


            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
            return returnXML;
        }

        void processTableColumns(XmlDocument A_0, XmlNode A_1)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                // check if the collection is null
                if ((ListOfColumns == null))
                    return;

                // check if the table has any columns
                if (ListOfColumns.Count == 0)
                    return;


                System.Collections.IEnumerator columnKeyEnum = ListOfColumns.Keys.GetEnumerator();

                XmlNode objColumnsNode = null;
                objColumnsNode = createAndAppendNode(A_0, "COLUMNS", A_1);
                if (((objColumnsNode != null)))
                {
                    object columnKey;
                    XmlNode columnElem;
                    XmlNode columnChildElem;
                    TableColumn2 col;

                    while (columnKeyEnum.MoveNext())
                    {
                        columnKey = columnKeyEnum.Current;

                        columnElem = null;
                        columnElem = createAndAppendNode(A_0, "COLUMN", objColumnsNode);

                        col = ListOfColumns[columnKey] as TableColumn2;

                        if ((col == null))
                            continue;

                        if ((columnElem == null))
                            continue;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "COLNAME", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.Name;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "TYPESCHEMA", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.DataTypeSchema;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "TYPENAME", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.GetDataType();

                        //populate the column length sub-node
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "LENGTH", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = ((TableColumn)col).GetLength().ToString();

                        //populate the column scale sub-node
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "SCALE", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = ((TableColumn)col).GetScale().ToString();

                        //populate the column nullable sub-node
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "NULLS", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = ((TableColumn)col).GetNullable().ToString();

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "COLNO", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = columnKey.ToString();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "ISIDENTITY", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.IsIdentity().ToString();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "COMMENT", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.Comment;

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "DEFAULTVALUE", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = ((TableColumn)col).GetDefaultValue();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "FORMULA", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.GetFormula();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "IDENTITYINCREMENT", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.GetIdentityIncrement().ToString();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "IDENTITYSEED", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.GetIdentitySeed().ToString();

                        //populate the column isbinary sub-node
                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "ISBINARYDATA", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = ((TableColumn)col).GetForBitData().ToString();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "ISPERSISTED", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.IsPersisted().ToString();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "NUMROWSTOPERSIST", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = col.GetRowsToPersist().ToString();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "PRECISION", columnElem);
                        if (((columnChildElem != null)))
                            columnChildElem.InnerText = ((TableColumn)col).GetPrecision().ToString();

                        columnChildElem = null;
                        columnChildElem = createAndAppendNode(A_0, "UNITS", columnElem);
                        if (((columnChildElem != null)) && (col.GetUnit() != null))
                            columnChildElem.InnerText = col.GetUnit();

                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in GetXML for Table Columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
        }


        public override void SetXml(string A_0)
        {
            ApplyXml(A_0, DesignerOpenMode.UNKNOWN);
        }


        public void ApplyXml(string A_0, DesignerOpenMode A_1)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                if ((A_0 == null))
                    return;

                if (A_0.Trim().Length == 0)
                    return;

                XmlDocument objDoc = new XmlDocument();

                objDoc.LoadXml(A_0);

                XmlNode objChildNode = null;
                objChildNode = objDoc.SelectSingleNode("NewDataSet/TABLE/TABNAME");
                if (((null != objChildNode)))
                    Name = objChildNode.InnerXml;

                if (A_1 == DesignerOpenMode.NEW)
                {
                    GenerateName();
                }

                Name = SQLIdentifierFormatter.FormatModelIdentifier(Name);

                objChildNode = null;
                objChildNode = objDoc.SelectSingleNode("NewDataSet/TABLE/TABSCHEMA");
                if (((null != objChildNode)))
                    SetSchema(SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml));

                objChildNode = null;
                objChildNode = objDoc.SelectSingleNode("NewDataSet/TABLE/TBSPACE");
                if (((null != objChildNode)))
                {
                    if (objChildNode.InnerText.Trim().Length != 0)
                    {
                        ((ITable)this).TableSpace = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);
                    }
                }
                objChildNode = null;
                objChildNode = objDoc.SelectSingleNode("NewDataSet/TABLE/TYPE");
                if (((null != objChildNode)))
                {
                    SetComment(objChildNode.InnerXml);
                }

                objChildNode = null;
                objChildNode = objDoc.SelectSingleNode("NewDataSet/TABLE/REMARKS");
                if (((null != objChildNode)))
                    Comment = objChildNode.InnerXml;
                ApplyColumnsXml(objDoc, A_1);
                string xmlPrimaryKey = "";
                // Primary Keys
                XmlNode objPrimaryKeyNode = objDoc.SelectSingleNode("NewDataSet/TABLE/PRIMARYKEYS");
                if (((null != objPrimaryKeyNode)))
                {
                    xmlPrimaryKey = objPrimaryKeyNode.OuterXml;
                    ApplyPrimaryKeyXml(xmlPrimaryKey, A_1);
                }

                //Unique Keys
                XmlNode objUniqueKeyNode = objDoc.SelectSingleNode("NewDataSet/TABLE/UNIQUEKEYS");
                string xmlUniqueKey = "";
                if (((null != objUniqueKeyNode)))
                {
                    xmlUniqueKey = objUniqueKeyNode.OuterXml;
                    ApplyUniqueKeysXml(xmlUniqueKey, A_1);
                }
                //Foreign key
                XmlNode objForeignKeysNode = objDoc.SelectSingleNode("NewDataSet/TABLE/FOREIGNKEYS");
                string xmlForeignKeyString = "";
                if (((null != objForeignKeysNode)))
                {
                    xmlForeignKeyString = objForeignKeysNode.OuterXml;
                    ApplyForeignKeysXml(xmlForeignKeyString, A_1);
                }

                //Constrants
                XmlNode objConstraintsNode = objDoc.SelectSingleNode("NewDataSet/TABLE/CONSTRAINTS");
                string xmlConstraints = "";
                if (((null != objConstraintsNode)))
                {
                    xmlConstraints = objConstraintsNode.OuterXml;
                    ApplyCheckConstraintsXml(xmlConstraints, A_1);
                }

                //Triggers
                XmlNode objTriggersNode = objDoc.SelectSingleNode("NewDataSet/TABLE/TRIGGERS");
                string xmlTriggers = "";
                if (((null != objTriggersNode)))
                {
                    xmlTriggers = objTriggersNode.OuterXml;
                    DataConn objDataConn = (DataConn)Parent;
                    base.LoadTriggers(xmlTriggers, objDataConn, A_1);
                }

                //Indexes
                XmlNode objIndexesNode = objDoc.SelectSingleNode("NewDataSet/TABLE/INDEXS");
                string xmlIndexes = "";
                if (((null != objIndexesNode)))
                {
                    xmlIndexes = objIndexesNode.OuterXml;
                    ApplyIndexesXml(xmlIndexes, A_1);
                }
                //Privilege
                XmlNode objPrivilegesNode = objDoc.SelectSingleNode("NewDataSet/TABLE/PRIVILEGETABLES");
                string xmlPrivilege = "";
                if (((null != objPrivilegesNode)))
                {
                    xmlPrivilege = objPrivilegesNode.OuterXml;
                    OpenDesigner(xmlPrivilege, A_1);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in SetXML for Table");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);

            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
        }

        public void ApplyColumnsXml(XmlDocument A_0, DesignerOpenMode A_1)
        {
            try
            {
                XmlNodeList objColumnNodes = A_0.SelectNodes("NewDataSet/TABLE/COLUMNS/COLUMN");
                if (((objColumnNodes == null)))
                    return;

                System.Collections.IEnumerator objColumnNodeEnum = objColumnNodes.GetEnumerator();

                DataConn objDataConn = (DataConn)Parent;
                if (((objDataConn == null)) || (objDataConn.VsConnInst == null))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "vsConn is null");
                    return;
                }
                VSTable objTablesFolderProvider = null;
                if ((objDataConn != null) && (objDataConn.VsConnInst != null))
                    objTablesFolderProvider = objDataConn.VsConnInst.TablesFolderProvider;

                int colCount = 0;
                XmlNode objColumnNode = null;
                XmlNode objChildNode = null;
                TableColumn2 objColumnClass = null;
                string typeName;
                List<string> allSupportedTypes;
                bool lengthFromLength2;
                bool precisionSet;
                string generatedValue;
                string formula;
                while (objColumnNodeEnum.MoveNext())
                {
                    objColumnNode = objColumnNodeEnum.Current as XmlNode;
                    if (((null == objColumnNode)))
                        continue;

                    objColumnClass = new TableColumn2(objDataConn.VsConnInst);
                    specialFeatureSupported = objDataConn.VsConnInst.ListOfFeatures.IsFeatureSupported((ProviderFeature)67);

                    if (A_1 == DesignerOpenMode.UNKNOWN)
                        objColumnClass.SetAction(ServerObject.ACTION_FLAG.NONE.ToString());

                    // This node is needed by the propertyvalidation mechanism. Do not remove
                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("COLNAME");
                    if (((null != objChildNode)))
                        objColumnClass.Name = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                    // This node is needed by the propertyvalidation mechanism. Do not remove	
                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("TYPESCHEMA");
                    if (((null != objChildNode)))
                        objColumnClass.DataTypeSchema = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("TYPENAME");
                    typeName = "";
                    if (((null != objChildNode)))
                        typeName = objChildNode.InnerXml;

                    if (string.Compare(typeName, "VARBIN", true) == 0)
                        typeName = VSDataType.SQL_TYPE_VARBINARY;

                    if (string.Compare(typeName.Trim().ToUpper(), "DISTINCT", true) == 0)
                    {
                        objChildNode = null;
                        objChildNode = objColumnNode.SelectSingleNode("UDSCHEMA");
                        if (((null != objChildNode)))
                            objColumnClass.DataTypeSchema = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                        objChildNode = null;
                        objChildNode = objColumnNode.SelectSingleNode("UDTYPE");
                        if (((null != objChildNode)))
                            objColumnClass.SetDataType(SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml));
                    }
                    else
                    {
                        allSupportedTypes = objDataConn.VsConnInst.GetSupportedDataTypes();
                        if ((allSupportedTypes.Contains(typeName))
                            || (string.Compare(typeName, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0)
                            || (string.Compare(typeName, VSDataType.SQL_TYPE_CHARACTER, true) == 0)
                            || (string.Compare(typeName, VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) == 0))
                        {
                            objColumnClass.SetDataType(typeName);
                        }
                        else
                        {
                            objColumnClass.SetDataType(SQLIdentifierFormatter.FormatModelIdentifier(typeName));
                        }
                    }

                    lengthFromLength2 = false;
                    if (objColumnClass.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_BLOB)
                        || objColumnClass.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_CLOB)
                        || objColumnClass.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_DBCLOB))
                    {
                        objChildNode = null;
                        objChildNode = objColumnNode.SelectSingleNode("LENGTH2");
                        if (((null != objChildNode)) && (objChildNode.InnerXml.Length != 0))
                        {
                            objColumnClass.SetLength(Convert.ToInt32(objChildNode.InnerXml));
                            lengthFromLength2 = true;
                        }
                    }

                    if (!lengthFromLength2)
                    {
                        objChildNode = null;
                        objChildNode = objColumnNode.SelectSingleNode("LENGTH");
                        if (((null != objChildNode)) && (objChildNode.InnerXml.Length != 0))
                            objColumnClass.SetLength(Convert.ToInt32(objChildNode.InnerXml));
                    }

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("SCALE");
                    if (((null != objChildNode)))
                    {
                        if (objChildNode.InnerXml.Length != 0)
                            ((TableColumn)objColumnClass).SetScale(Convert.ToInt32(objChildNode.InnerXml));
                    }

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("NULLS");
                    if (((null != objChildNode)))
                        objColumnClass.SetNullable(ParseYesNo(objChildNode.InnerXml));

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("COLNO");
                    if (((null != objChildNode)) && (objChildNode.InnerXml.Length != 0))
                        objColumnClass.Ordinal = Convert.ToInt32(objChildNode.InnerXml);

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("IDENTITY");
                    if (((objChildNode != null)) && (objTablesFolderProvider != null))
                        objColumnClass.SetIdentityValue(objTablesFolderProvider.GetIdentityValue(objChildNode.InnerXml));

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("REMARKS");
                    if (((null != objChildNode)) && (objChildNode.InnerXml.Trim().Length != 0))
                    {
                        string commentString = objChildNode.InnerXml;
                        UIUtilities.CleanupSpecialChars(ref commentString);
                        objColumnClass.Comment = commentString;
                    }

                    // process default value
                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("DEFAULT");
                    if (((null != objChildNode)))
                        objColumnClass.SetDefaultValue(objChildNode.InnerXml);

                    generatedValue = "";
                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("GENERATED");
                    if (((null != objChildNode)))
                        generatedValue = objChildNode.InnerXml;

                    if ((string.Compare(generatedValue, "1", true) == 0)
                        && (((TableColumn)objColumnClass).GetDefaultValue() != null)
                        && (((TableColumn)objColumnClass).GetDefaultValue().Length != 0))
                    {
                        objColumnClass.SetDefaultValue(SQLIdentifierFormatter.FormatModelIdentifierWithSingleQuote(((TableColumn)objColumnClass).GetDefaultValue()));
                    }

                    if ((((TableColumn)objColumnClass).GetDefaultValue() == null) || (((TableColumn)objColumnClass).GetDefaultValue().Length == 0))
                    {
                        if (string.Compare(generatedValue, "S", true) == 0)
                            objColumnClass.SetDefaultValue("CURRENT SQLID");
                        if (string.Compare(generatedValue, "U", true) == 0)
                            objColumnClass.SetDefaultValue("USER");
                    }

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("TEXT");
                    if (((null != objChildNode)))
                    {
                        formula = objChildNode.InnerXml;
                        if (formula.StartsWith("AS (") && formula.EndsWith(")"))
                        {
                            formula = formula.Remove(0, 4);
                            formula = formula.Substring(0, formula.Length - 1);
                        }
                        UIUtilities.CleanupSpecialChars(ref formula);
                        objColumnClass.SetFormula(formula);
                    }

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("INCREMENT");
                    if ((objChildNode != null) && (objChildNode.InnerXml.Length != 0))
                        objColumnClass.SetIdentityIncrement(Convert.ToInt32(objChildNode.InnerXml));

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("START");
                    if ((objChildNode != null) && (objChildNode.InnerXml.Length != 0))
                        objColumnClass.SetIdentitySeed(Convert.ToInt32(objChildNode.InnerXml));

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("ISBINARYDATA");
                    if (((null != objChildNode)))
                        objColumnClass.SetForBitData(IsLengthValid(objColumnClass.GetDataType(), objChildNode.InnerXml));

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("CACHE");
                    if (((null != objChildNode)))
                    {
                        if (objChildNode.InnerXml.Length != 0)
                            objColumnClass.SetCacheSize(Convert.ToInt32(objChildNode.InnerXml));
                    }

                    if ((objColumnClass.IsIdentity()) && (objColumnClass.GetCacheSize() > 0))
                        objColumnClass.SetCached(true);
                    else
                        objColumnClass.SetCached(false);

                    precisionSet = false;
                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("PRECISION");
                    if ((objChildNode != null) && (objChildNode.InnerXml.Length != 0))
                    {
                        objColumnClass.SetPrecision(Convert.ToInt32(objChildNode.InnerXml));
                        precisionSet = true;
                    }

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("UNITS");
                    if (((null != objChildNode)))
                        objColumnClass.SetUnit(objChildNode.InnerXml);

                    if (!precisionSet)
                    {
                        if (objColumnClass.GetDataType().Equals(VSDataType.SQL_TYPE_DECIMAL)
                            || objColumnClass.GetDataType().Equals(VSDataType.SQL_TYPE_FLOAT)
                            || objColumnClass.GetDataType().Equals(VSDataType.SQL_TYPE_NUMERIC))
                        {
                            objColumnClass.SetPrecision(((TableColumn)objColumnClass).GetLength());
                        }
                    }

                    if (specialFeatureSupported)
                        NormalizeColumn(ref objColumnClass);

                    ListOfColumns.Add(colCount++, objColumnClass);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in setting xml for Columns");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }

        }

        void NormalizeColumn(ref TableColumn2 A_0)
        {
            if (A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_DATETIME)
                || A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_INTERVAL))
            {
                string qualifier = "";
                int encodedLength = Convert.ToInt32(((TableColumn)A_0).GetLength());
                int startCode = encodedLength >> 4 & 15;
                int endCode = encodedLength & 15;
                string startUnit = "";
                string endUnit = "";

                switch (startCode)
                {
                    case 0:
                        startUnit = "YEAR";
                        break;
                    case 2:
                        startUnit = "MONTH";
                        break;
                    case 4:
                        startUnit = "DAY";
                        break;
                    case 6:
                        startUnit = "HOUR";
                        break;
                    case 8:
                        startUnit = "MINUTE";
                        break;
                    case 10:
                        startUnit = "SECOND";
                        break;
                }

                switch (endCode)
                {
                    case 0:
                        endUnit = "YEAR";
                        break;
                    case 2:
                        endUnit = "MONTH";
                        break;
                    case 4:
                        endUnit = "DAY";
                        break;
                    case 6:
                        endUnit = "HOUR";
                        break;
                    case 8:
                        endUnit = "MINUTE";
                        break;
                    case 10:
                        endUnit = "SECOND";
                        break;
                    case 11:
                        endUnit = "FRACTION(1)";
                        break;
                    case 12:
                        endUnit = "FRACTION(2)";
                        break;
                    case 13:
                        endUnit = "FRACTION(3)";
                        break;
                    case 14:
                        endUnit = "FRACTION(4)";
                        break;
                    case 15:
                        endUnit = "FRACTION(5)";
                        break;
                }

                if ((startUnit != null) && (startUnit.Trim().Length != 0))
                    qualifier = startUnit + " TO " + endUnit;

                A_0.SetTimeQualifierForDateTime(qualifier);
            }

            if (A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_NVARCHAR))
            {
                int encodedLength = Convert.ToInt32(((TableColumn)A_0).GetLength());
                if (encodedLength < 0)
                    encodedLength += 65536;

                A_0.SetReserveForNVarchar(encodedLength / 256);
                A_0.SetLength(encodedLength - encodedLength / 256 * 256);
            }

            if (((TableColumn)A_0).GetDefaultValue() == null)
                return;

            string defaultValue = ((TableColumn)A_0).GetDefaultValue().Trim();

            if (A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_CHAR)
                || A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_NCHAR)
                || A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_NVARCHAR)
                || A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_VARCHAR)
                || A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_BOOLEAN)
                || A_0.GetDataType().Trim().Equals(VSDataType.SQL_TYPE_LVARCHAR))
            {
                if ((defaultValue != "CURRENT") && (defaultValue != "NULL") && (defaultValue != "DBSERVERNAME")
                    && (defaultValue != "TODAY") && (defaultValue != "USER"))
                {
                    defaultValue = "'" + defaultValue + "'";
                }
            }
            else
            {
                int spaceIndex = defaultValue.IndexOf(" ");
                if (spaceIndex != -1)
                    defaultValue = defaultValue.Substring(spaceIndex).Trim();
            }

            A_0.SetDefaultValue(defaultValue);
        }

        void processPrimaryKeys(XmlDocument A_0, XmlNode A_1)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                if (((PrimaryKey == null)))
                    return;

                if (((PrimaryKey.ListOfColumns == null)))
                    return;

                if ((PrimaryKey.ListOfColumns.Count == 0))
                    return;

                XmlNode objPrimarykeysNode = null;
                objPrimarykeysNode = createAndAppendNode(A_0, "PRIMARYKEYS", A_1);
                if (((null != objPrimarykeysNode)))
                {
                    XmlNode objPrimarykeyNode = null;
                    objPrimarykeyNode = createAndAppendNode(A_0, "PRIMARYKEY", objPrimarykeysNode);
                    if (((null == objPrimarykeyNode)))
                        return;

                    XmlNode objConstnameNode = null;

                    // This node is needed by the propertyvalidation mechanism. Do not remove
                    objConstnameNode = null;
                    objConstnameNode = createAndAppendNode(A_0, "CONSTNAME", objPrimarykeyNode);
                    if (((null != objConstnameNode)))
                        objConstnameNode.InnerText = PrimaryKey.Name;

                    objConstnameNode = null;
                    objConstnameNode = createAndAppendNode(A_0, "DEFINER", objPrimarykeyNode);
                    if (((null != objConstnameNode)))
                        objConstnameNode.InnerText = PrimaryKey.GetSchema();

                    //This node is needed by the propertyvalidation mechanism. Do not remove
                    objConstnameNode = null;
                    objConstnameNode = createAndAppendNode(A_0, "TABNAME", objPrimarykeyNode);
                    if (((null != objConstnameNode)))
                        objConstnameNode.InnerText = Name;

                    //This node is needed by the propertyvalidation mechanism. Do not remove
                    objConstnameNode = null;
                    objConstnameNode = createAndAppendNode(A_0, "TABSCHEMA", objPrimarykeyNode);
                    if (((null != objConstnameNode)))
                        objConstnameNode.InnerText = GetSchema();

                    //This node is needed by the propertyvalidation mechanism. Do not remove
                    objConstnameNode = null;
                    objConstnameNode = createAndAppendNode(A_0, "TYPE", objPrimarykeyNode);
                    if (((null != objConstnameNode)))
                        objConstnameNode.InnerText = "P";

                    XmlNode objColumnsNode = createAndAppendNode(A_0, "COLUMNS", objPrimarykeyNode);
                    if (((objColumnsNode == null)))
                        return;

                    System.Collections.IEnumerator colEnum = PrimaryKey.ListOfColumns.Keys.GetEnumerator();

                    TableColumn2 columnProp;
                    XmlNode columnElem;
                    XmlNode typeNameElem;
                    XmlNode colNameElem;
                    XmlNode colSeqElem;
                    while (colEnum.MoveNext())
                    {
                        columnElem = createAndAppendNode(A_0, "COLUMN", objColumnsNode);
                        columnProp = PrimaryKey.ListOfColumns[colEnum.Current] as TableColumn2;
                        if ((columnProp == null))
                            continue;

                        if ((columnElem == null))
                            continue;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        typeNameElem = null;
                        typeNameElem = createAndAppendNode(A_0, "TYPENAME", columnElem);
                        if (((null != typeNameElem)))
                            typeNameElem.InnerText = columnProp.GetDataType();

                        colNameElem = null;
                        colNameElem = createAndAppendNode(A_0, "COLNAME", columnElem);
                        if (((null != colNameElem)))
                            colNameElem.InnerText = columnProp.Name;

                        colSeqElem = null;
                        colSeqElem = createAndAppendNode(A_0, "COLSEQ", columnElem);
                        if (((null != colSeqElem)))
                            colSeqElem.InnerText = colEnum.Current.ToString();

                    }

                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in GetXML for Table Primary Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }


            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
        }

        public void ApplyPrimaryKeyXml(string A_0, DesignerOpenMode A_1)
        {
            try
            {
                if ((A_0 == null))
                    return;

                if (A_0.Trim().Length == 0)
                    return;

                if ((PrimaryKey != null) && (PrimaryKey.ListOfColumns != null))
                    PrimaryKey.ListOfColumns.Clear();

                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(A_0);

                XmlNodeList objColumnsParentNode = objDoc.SelectNodes("PRIMARYKEYS/PRIMARYKEY");
                if (((objColumnsParentNode == null)))
                    return;

                System.Collections.IEnumerator objColumnNodeEnum = objColumnsParentNode.GetEnumerator();
                DataConn objDataConn = (DataConn)Parent;
                if (((objDataConn == null)) || (objDataConn.VsConnInst == null))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "vsConn is null");
                    return;
                }

                XmlNode objChildNode = null;
                string constName = "";
                bool newPrimaryKey = false;
                string columnName;
                int indexKeyValue;
                string typeName;
                TableColumn2 columnClassProperty;
                List<string> allSupportedTypes;
                PrimaryKey primaryKeyProp;
                while (objColumnNodeEnum.MoveNext())
                {
                    XmlNode objColumnNode = objColumnNodeEnum.Current as XmlNode;

                    if (((null == objColumnNode)))
                        continue;

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("CONSTNAME");
                    if (((null != objChildNode)))
                        constName = objChildNode.InnerXml;

                    if ((constName == null))
                        continue;

                    if (constName.Length == 0)
                        continue;

                    if ((PrimaryKey == null) || (PrimaryKey.Name == null) || (PrimaryKey.Name.Length == 0)
                        || (string.Compare(constName, PrimaryKey.Name, true) != 0))
                        newPrimaryKey = true;
                    else
                        newPrimaryKey = false;

                    columnName = "";
                    indexKeyValue = -1;
                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("COLNAME");
                    if (((null != objChildNode)))
                        columnName = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("COLSEQ");
                    if (((null != objChildNode)))
                    {
                        if (objChildNode.InnerXml.Length != 0)
                            indexKeyValue = Convert.ToInt32(objChildNode.InnerXml);
                    }

                    typeName = "";
                    objChildNode = null;
                    objChildNode = objColumnNode.SelectSingleNode("TYPENAME");
                    if (((null != objChildNode)))
                        typeName = objChildNode.InnerXml;

                    columnClassProperty = new TableColumn2(objDataConn.VsConnInst);
                    columnClassProperty.Name = columnName;
                    allSupportedTypes = objDataConn.VsConnInst.GetSupportedDataTypes();
                    if ((allSupportedTypes.Contains(typeName))
                        || (string.Compare(typeName, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0)
                        || (string.Compare(typeName, VSDataType.SQL_TYPE_CHARACTER, true) == 0)
                        || (string.Compare(typeName, VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) == 0))
                    {
                        columnClassProperty.SetDataType(typeName);
                    }
                    else
                    {
                        columnClassProperty.SetDataType(SQLIdentifierFormatter.FormatModelIdentifier(typeName));
                    }

                    columnClassProperty.SetOrder(ORDER_TYPES.Ascending.ToString());

                    primaryKeyProp = null;
                    if (newPrimaryKey)
                    {
                        primaryKeyProp = new PrimaryKey();
                        if (A_1 == DesignerOpenMode.UNKNOWN)
                            primaryKeyProp.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());

                        if ((A_1 == DesignerOpenMode.NEW) && specialFeatureSupported)
                            constName = UIUtilities.GetANewName(ResourceStrings.loadString("DEFAULT_PKEY_NAME"));

                        primaryKeyProp.Name = constName;

                        objChildNode = null;
                        objChildNode = objColumnNode.SelectSingleNode("DEFINER");
                        if (((null != objChildNode)))
                            primaryKeyProp.SetSchema(objChildNode.InnerXml);

                        primaryKeyProp.ListOfColumns.Add(indexKeyValue, columnClassProperty);
                        PrimaryKey = primaryKeyProp;
                    }
                    else
                    {
                        primaryKeyProp = PrimaryKey;
                        if ((primaryKeyProp != null))
                            primaryKeyProp.ListOfColumns.Add(indexKeyValue, columnClassProperty);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in Setting xml for Primary Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }
        }

        void processUniqueKeys(XmlDocument A_0, XmlNode A_1)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                if (((UniqueKeys == null)))
                    return;

                if ((UniqueKeys.Count == 0))
                    return;

                XmlNode objUniquekeysNode = null;
                objUniquekeysNode = createAndAppendNode(A_0, "UNIQUEKEYS", A_1);
                if (((null != objUniquekeysNode)))
                {
                    System.Collections.IEnumerator ukeysEnum = UniqueKeys.Keys.GetEnumerator();

                    UniqueKey ukeyProp;
                    System.Collections.IEnumerator ukeymemEnum;
                    XmlNode objUniquekeyNode;
                    XmlNode constnameElem;
                    XmlNode objUkeyMembersNode;
                    XmlNode ukeymemberNode;
                    TableColumn2 ukeyColumn;
                    while (ukeysEnum.MoveNext())
                    {
                        ukeyProp = UniqueKeys[ukeysEnum.Current] as UniqueKey;

                        if ((ukeyProp == null))
                            continue;

                        if ((string.Compare(ukeyProp.GetActionFlag(), ServerObject.ACTION_FLAG.DROP.ToString(), true) == 0))
                            continue;

                        objUniquekeyNode = createAndAppendNode(A_0, "UNIQUEKEY", objUniquekeysNode);
                        if (((null == objUniquekeyNode)))
                            continue;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        constnameElem = null;
                        constnameElem = createAndAppendNode(A_0, "CONSTNAME", objUniquekeyNode);
                        if (((null != constnameElem)))
                            constnameElem.InnerText = ukeyProp.Name;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        constnameElem = null;
                        constnameElem = createAndAppendNode(A_0, "DEFINER", objUniquekeyNode);
                        if (((null != constnameElem)))
                            constnameElem.InnerText = ukeyProp.GetSchema();

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        constnameElem = null;
                        constnameElem = createAndAppendNode(A_0, "TABNAME", objUniquekeyNode);
                        if (constnameElem != null)
                            constnameElem.InnerText = Name;

                        //This node is needed by the propertyvalidation mechanism. Do not remove
                        constnameElem = null;
                        constnameElem = createAndAppendNode(A_0, "TABSCHEMA", objUniquekeyNode);
                        if (((null != constnameElem)))
                            constnameElem.InnerText = GetSchema();

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        constnameElem = null;
                        constnameElem = createAndAppendNode(A_0, "TYPE", objUniquekeyNode);
                        if (((null != constnameElem)))
                            constnameElem.InnerText = "U";

                        objUkeyMembersNode = createAndAppendNode(A_0, "COLUMNS", objUniquekeyNode);
                        if (((null == objUkeyMembersNode)))
                            return;

                        ukeymemEnum = ukeyProp.ListOfColumns.Keys.GetEnumerator();

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        XmlNode colSeqElem;
                        while (ukeymemEnum.MoveNext())
                        {
                            ukeymemberNode = createAndAppendNode(A_0, "COLUMN", objUkeyMembersNode);
                            ukeyColumn = ukeyProp.ListOfColumns[ukeymemEnum.Current] as TableColumn2;
                            if ((ukeyColumn == null))
                                continue;

                            if ((ukeymemberNode == null))
                                continue;

                            colSeqElem = null;
                            colSeqElem = createAndAppendNode(A_0, "TYPENAME", ukeymemberNode);
                            if (((null != colSeqElem)))
                                colSeqElem.InnerText = ukeyColumn.GetDataType();

                            // This node is needed by the propertyvalidation mechanism. Do not remove
                            colSeqElem = null;
                            colSeqElem = createAndAppendNode(A_0, "COLNAME", ukeymemberNode);
                            if (((null != colSeqElem)))
                                colSeqElem.InnerText = ukeyColumn.Name;

                            // This node is needed by the propertyvalidation mechanism. Do not remove
                            colSeqElem = null;
                            colSeqElem = createAndAppendNode(A_0, "COLSEQ", ukeymemberNode);
                            if (((null != colSeqElem)))
                                colSeqElem.InnerText = ukeymemEnum.Current.ToString();

                        }
                    }

                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in GetXML for Table Unique Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
        }



        public void ApplyUniqueKeysXml(string A_0, DesignerOpenMode A_1)
        {
            try
            {
                if ((A_0 == null))
                    return;

                if (A_0.Trim().Length == 0)
                    return;

                if (((UniqueKeys == null)))
                    return;

                UniqueKeys.Clear();

                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(A_0);

                XmlNodeList objUniqueKeysParentlist = objDoc.SelectNodes("UNIQUEKEYS/UNIQUEKEY");
                if (((objUniqueKeysParentlist == null)))
                    return;

                System.Collections.IEnumerator objUniqueKeyEnum = objUniqueKeysParentlist.GetEnumerator();
                DataConn objDataConn = (DataConn)Parent;
                if (((objDataConn == null)) || (objDataConn.VsConnInst == null))
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "vsConn is null");
                    return;
                }

                XmlNode objChildNode = null;
                int k = 1;
                string constnamevalue = "";
                ArrayList existingKeys = new ArrayList();
                bool isNewKey = false;
                string typename;
                string identityGeneration;
                string colname;
                int colSeqVal;
                TableColumn2 memberProp;
                List<string> allSupportedTypes;
                UniqueKey uniquekeyTable;
                while (objUniqueKeyEnum.MoveNext())
                {
                    XmlNode objUniqueKeyNode = objUniqueKeyEnum.Current as XmlNode;
                    if (((null == objUniqueKeyNode)))
                        continue;

                    objChildNode = null;
                    objChildNode = objUniqueKeyNode.SelectSingleNode("CONSTNAME");
                    if (((null != objChildNode)))
                        constnamevalue = objChildNode.InnerXml;

                    if ((constnamevalue == null))
                        continue;

                    if (constnamevalue.Length == 0)
                        continue;

                    typename = "";
                    objChildNode = null;
                    objChildNode = objUniqueKeyNode.SelectSingleNode("TYPENAME");
                    if (((null != objChildNode)))
                        typename = objChildNode.InnerXml;

                    identityGeneration = "";
                    objChildNode = null;
                    objChildNode = objUniqueKeyNode.SelectSingleNode("IDENTITY_GENERATION");
                    if (((null != objChildNode)))
                        identityGeneration = objChildNode.InnerXml;

                    if ((typename != null) && (typename.Length != 0) && (identityGeneration != null) && (identityGeneration.Length != 0)
                        && (identityGeneration.Trim().ToUpper().Equals("ALWAYS")) && (typename.Trim().ToUpper().Equals("ROWID")))
                        continue;

                    if (existingKeys.Count > 0)
                    {
                        if (!existingKeys.Contains(constnamevalue))
                        {
                            isNewKey = true;
                            existingKeys.Add(constnamevalue);
                        }
                        else
                        {
                            isNewKey = false;
                        }
                    }
                    else
                    {
                        existingKeys.Add(constnamevalue);
                        isNewKey = true;
                    }

                    colname = "";
                    colSeqVal = -1;
                    objChildNode = null;
                    objChildNode = objUniqueKeyNode.SelectSingleNode("COLNAME");
                    if (((null != objChildNode)))
                        colname = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                    objChildNode = null;
                    objChildNode = objUniqueKeyNode.SelectSingleNode("COLSEQ");
                    if (((null != objChildNode)) && (objChildNode.InnerXml.Length != 0))
                        colSeqVal = Convert.ToInt32(objChildNode.InnerXml);

                    memberProp = new TableColumn2(objDataConn.VsConnInst);
                    memberProp.Name = colname;
                    allSupportedTypes = objDataConn.VsConnInst.GetSupportedDataTypes();
                    if ((allSupportedTypes.Contains(typename))
                        || (string.Compare(typename, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0)
                        || (string.Compare(typename, VSDataType.SQL_TYPE_CHARACTER, true) == 0)
                        || (string.Compare(typename, VSDataType.SQL_TYPE_LONGVARGRAPHIC, true) == 0))
                    {
                        memberProp.SetDataType(typename);
                    }
                    else
                    {
                        memberProp.SetDataType(SQLIdentifierFormatter.FormatModelIdentifier(typename));
                    }

                    memberProp.SetOrder(ORDER_TYPES.Ascending.ToString());

                    uniquekeyTable = null;
                    if (isNewKey)
                    {
                        // new Unique Key
                        uniquekeyTable = new UniqueKey();
                        if (A_1 == DesignerOpenMode.UNKNOWN)
                            uniquekeyTable.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());

                        if ((A_1 == DesignerOpenMode.NEW) && specialFeatureSupported)
                            constnamevalue = UIUtilities.GetANewName(ResourceStrings.loadString("DEFAULT_FKEY_NAME"));

                        uniquekeyTable.Name = constnamevalue;

                        objChildNode = null;
                        objChildNode = objUniqueKeyNode.SelectSingleNode("DEFINER");
                        if (((null != objChildNode)))
                            uniquekeyTable.SetSchema(objChildNode.InnerXml);

                        uniquekeyTable.ListOfColumns.Add(colSeqVal, memberProp);
                        UniqueKeys.Add(k++, uniquekeyTable);
                    }
                    else
                    {
                        uniquekeyTable = UniqueKeys[existingKeys.IndexOf(constnamevalue) + 1] as UniqueKey;
                        if ((uniquekeyTable == null))
                            continue;

                        uniquekeyTable.ListOfColumns.Add(colSeqVal, memberProp);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in setting xml for Unique Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }
        }

        public void ApplyForeignKeysXml(string A_0, DesignerOpenMode A_1)
        {
            try
            {
                if ((A_0 == null))
                    return;

                if (A_0.Trim().Length == 0)
                    return;

                DataConn objDataConn = (DataConn)Parent;
                if (((ForeignKeys == null)))
                    return;

                ForeignKeys.Clear();

                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(A_0);
                XmlNodeList objFKeysParentlist = objDoc.SelectNodes("FOREIGNKEYS/FOREIGNKEY");
                if (((objFKeysParentlist == null)))
                    return;

                System.Collections.IEnumerator objFKeyEnum = objFKeysParentlist.GetEnumerator();

                XmlNode objChildNode = null;
                int k = 1;
                string constName = "";
                ArrayList existingKeys = new ArrayList();
                bool newFKey = false;
                string fkColName;
                string fkColSequence;
                int fkColSeqInt;
                string pkColName;
                string pkColSequence;
                int pkColSeqInt;
                ForeignKey fkeyProp;
                VSForeignKey fkObj;
                while (objFKeyEnum.MoveNext())
                {
                    newFKey = false;
                    XmlNode objFKeyNode = objFKeyEnum.Current as XmlNode;
                    if (((null == objFKeyNode)))
                        continue;

                    objChildNode = null;
                    objChildNode = objFKeyNode.SelectSingleNode("CONSTNAME");
                    if (((null != objChildNode)))
                        constName = objChildNode.InnerXml;

                    if ((constName == null))
                        continue;

                    if (constName.Length == 0)
                        continue;

                    if (existingKeys.Count > 0)
                    {
                        if (!existingKeys.Contains(constName))
                        {
                            newFKey = true;
                            existingKeys.Add(constName);
                        }
                        else
                        {
                            newFKey = false;
                        }
                    }
                    else
                    {
                        existingKeys.Add(constName);
                        newFKey = true;
                    }

                    fkColName = "";
                    fkColSequence = "";
                    objChildNode = null;
                    objChildNode = objFKeyNode.SelectSingleNode("FKCOLUMN_NAME");
                    if (((null != objChildNode)))
                        fkColName = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                    objChildNode = null;
                    objChildNode = objFKeyNode.SelectSingleNode("FKCOLSEQ");
                    if (((null != objChildNode)))
                        fkColSequence = objChildNode.InnerXml;

                    fkColSeqInt = -1;
                    if ((fkColSequence != null) && (fkColSequence.Length != 0))
                    {
                        fkColSeqInt = Convert.ToInt32(fkColSequence);
                        fkColSeqInt--;
                    }

                    pkColName = "";
                    pkColSequence = "";
                    objChildNode = null;
                    objChildNode = objFKeyNode.SelectSingleNode("PKCOLUMN_NAME");
                    if (((null != objChildNode)))
                        pkColName = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                    objChildNode = null;
                    objChildNode = objFKeyNode.SelectSingleNode("PKCOLSEQ");
                    if (((null != objChildNode)))
                        pkColSequence = objChildNode.InnerXml;

                    pkColSeqInt = -1;
                    if ((pkColSequence != null) && (pkColSequence.Length != 0))
                    {
                        pkColSeqInt = Convert.ToInt32(pkColSequence);
                        pkColSeqInt--;
                    }

                    fkeyProp = null;
                    if (newFKey)
                    {
                        // new Foreign Key
                        fkeyProp = new ForeignKey();
                        if (A_1 == DesignerOpenMode.UNKNOWN)
                            fkeyProp.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());

                        if ((A_1 == DesignerOpenMode.NEW) && specialFeatureSupported)
                            constName = UIUtilities.GetANewName(ResourceStrings.loadString("DEFAULT_FKEY_NAME"));

                        fkeyProp.Name = constName;

                        objChildNode = null;
                        objChildNode = objFKeyNode.SelectSingleNode("TABSCHEMA");
                        if (((null != objChildNode)))
                            fkeyProp.SetSchema(SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objFKeyNode.SelectSingleNode("REFTABNAME");
                        if (((null != objChildNode)))
                            fkeyProp.SetReferencedSchema(SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objFKeyNode.SelectSingleNode("REFTABSCHEMA");
                        if (((null != objChildNode)))
                            fkeyProp.SetReferencedTable(SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objFKeyNode.SelectSingleNode("UPDATE_RULE");
                        fkObj = null;
                        if ((objDataConn != null) && (objDataConn.VsConnInst != null))
                            fkObj = objDataConn.VsConnInst.ForeignKeysObjectProvider;

                        if (((null != objChildNode)))
                        {
                            if ((fkObj != null))
                                fkeyProp.SetUpdateRule(fkObj.ConvertOnUpdateRuleToString(objChildNode.InnerXml));
                            else
                                fkeyProp.SetUpdateRule(objChildNode.InnerXml);
                        }
                        else
                        {
                            fkeyProp.SetUpdateRule("");
                        }

                        objChildNode = null;
                        objChildNode = objFKeyNode.SelectSingleNode("DELETE_RULE");
                        if (((null != objChildNode)))
                        {
                            if ((fkObj != null))
                                fkeyProp.SetDeleteRule(fkObj.ConvertOnDeleteRuleToString(objChildNode.InnerXml));
                            else
                                fkeyProp.SetDeleteRule(objChildNode.InnerXml);
                        }
                        else
                        {
                            fkeyProp.SetDeleteRule("");
                        }

                        if (!fkeyProp.ListOfColumns.ContainsKey(fkColSeqInt))
                            fkeyProp.ListOfColumns.Add(fkColSeqInt, fkColName);

                        if (!fkeyProp.GetDependencies().ContainsKey(pkColSeqInt))
                            fkeyProp.GetDependencies().Add(pkColSeqInt, pkColName);

                        ForeignKeys.Add(k++, fkeyProp);
                    }
                    else
                    {
                        fkeyProp = ForeignKeys[existingKeys.IndexOf(constName) + 1] as ForeignKey;
                        if ((fkeyProp == null))
                            continue;

                        if (!fkeyProp.ListOfColumns.ContainsKey(fkColSeqInt))
                            fkeyProp.ListOfColumns.Add(fkColSeqInt, fkColName);

                        if (!fkeyProp.GetDependencies().ContainsKey(pkColSeqInt))
                            fkeyProp.GetDependencies().Add(pkColSeqInt, pkColName);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in setting xml for Foreign Keys");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }
        }
        // The following function is needed when multiple tables with the same unique key, primary key, foreign key,
        // check constraints or index names are being read from an xml string.

        Core FindObjectThatWasSeen(SortedList seenPKeys, string constName)
        {
            System.Collections.IEnumerator pkEnum = seenPKeys.Keys.GetEnumerator();

            while (pkEnum.MoveNext())
            {
                Core pkCore;
                if ((seenPKeys[pkEnum.Current] is Core))
                {
                    pkCore = (Core)seenPKeys[pkEnum.Current];

                    if ((string.Compare(pkCore.Name, constName, true) == 0))
                        return pkCore;
                }
            }
            return null;
        }

        void processCheckConstraints(XmlDocument A_0, XmlNode A_1)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                if (((CheckConstraints == null)))
                    return;

                if ((CheckConstraints.Count == 0))
                    return;

                XmlNode objCConstraintsNode = createAndAppendNode(A_0, "CONSTRAINTS", A_1);
                if (((null != objCConstraintsNode)))
                {
                    System.Collections.IEnumerator cconsNameEnum = CheckConstraints.Keys.GetEnumerator();

                    CheckConstraint ccProp;
                    XmlNode objCConstraintNode;

                    // This node is needed by the property validation mechanism. Do not change.
                    XmlNode ccnameElem;
                    while (cconsNameEnum.MoveNext())
                    {
                        ccProp = CheckConstraints[cconsNameEnum.Current] as CheckConstraint;

                        if ((ccProp == null))
                            continue;

                        if ((string.Compare(ccProp.GetActionFlag(), ServerObject.ACTION_FLAG.DROP.ToString(), true) == 0))
                            continue;

                        objCConstraintNode = createAndAppendNode(A_0, "CONSTRAINT", objCConstraintsNode);
                        if (((null == objCConstraintNode)))
                            continue;

                        // This node is needed by the property validation mechanism. Do not change.
                        ccnameElem = null;
                        ccnameElem = createAndAppendNode(A_0, "CONSTNAME", objCConstraintNode);
                        if (((null != ccnameElem)))
                            ccnameElem.InnerText = ccProp.Name;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        ccnameElem = null;
                        ccnameElem = createAndAppendNode(A_0, "TABNAME", objCConstraintNode);
                        if (((null != ccnameElem)))
                            ccnameElem.InnerText = Name;

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        ccnameElem = null;
                        ccnameElem = createAndAppendNode(A_0, "TABSCHEMA", objCConstraintNode);
                        if (((null != ccnameElem)))
                            ccnameElem.InnerText = GetSchema();

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        ccnameElem = null;
                        ccnameElem = createAndAppendNode(A_0, "TEXT", objCConstraintNode);
                        if (((null != ccnameElem)))
                            ccnameElem.InnerText = ccProp.GetCheckExpression();

                        // This node is needed by the propertyvalidation mechanism. Do not remove
                        ccnameElem = null;
                        ccnameElem = createAndAppendNode(A_0, "REMARKS", objCConstraintNode);
                        if (((null != ccnameElem)))
                            ccnameElem.InnerText = ccProp.Comment;
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in GetXML for Check Constraints");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
        }



        public void ApplyCheckConstraintsXml(string A_0, DesignerOpenMode A_1)
        {
            try
            {
                if ((A_0 == null))
                    return;

                if (A_0.Trim().Length == 0)
                    return;

                if (((CheckConstraints == null)))
                    return;

                CheckConstraints.Clear();
                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(A_0);

                XmlNodeList objCConstraintsParentlist = objDoc.SelectNodes("CONSTRAINTS/CONSTRAINT");

                if (((objCConstraintsParentlist == null)))
                    return;

                System.Collections.IEnumerator objCConstraintEnum = objCConstraintsParentlist.GetEnumerator();

                XmlNode objChildNode = null;
                int k = 1;
                CheckConstraint ccProp;
                while (objCConstraintEnum.MoveNext())
                {
                    XmlNode objCConstraintNode = objCConstraintEnum.Current as XmlNode;
                    if (((null == objCConstraintNode)))
                        continue;

                    ccProp = new CheckConstraint();

                    if (A_1 == DesignerOpenMode.UNKNOWN)
                        ccProp.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());

                    objChildNode = null;
                    objChildNode = objCConstraintNode.SelectSingleNode("CONSTNAME");
                    if (((null != objChildNode)))
                        ccProp.Name = objChildNode.InnerXml;

                    objChildNode = null;
                    objChildNode = objCConstraintNode.SelectSingleNode("TABSCHEMA");
                    if (((null != objChildNode)))
                        ccProp.SetSchema(objChildNode.InnerXml);

                    objChildNode = null;
                    objChildNode = objCConstraintNode.SelectSingleNode("TEXT");
                    if (((null != objChildNode)))
                    {
                        string stringData = objChildNode.InnerXml;
                        UIUtilities.CleanupSpecialChars(ref stringData);
                        ccProp.SetCheckExpression(stringData);
                    }

                    objChildNode = null;
                    objChildNode = objCConstraintNode.SelectSingleNode("REMARKS");
                    if (((null != objChildNode)))
                    {
                        if (objChildNode.InnerXml.Trim().Length != 0)
                        {
                            string objChildNodeData = objChildNode.InnerXml;
                            UIUtilities.CleanupSpecialChars(ref objChildNodeData);
                            ccProp.Comment = objChildNodeData;
                        }
                    }

                    if (A_1 == DesignerOpenMode.NEW)
                    {
                        ArrayList existingConstraints = new ArrayList();
                        existingConstraints.Add(ccProp.Name);
                        ccProp.Name = UIUtilities.GetNextNameForAlikeNames(existingConstraints, ccProp.Name);
                    }

                    CheckConstraints.Add(k++, ccProp);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in setting xml for Check Constraints");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }
        }

        public bool ParseYesNo(string A_0)
        {
            // Converts an incoming string of value "Y" to a value "true"

            if ((string.Compare(A_0, "Y", true) == 0))
                return true;

            return false;
        }

        public bool IsLengthValid(string A_0, string A_1)
        {
            if (((A_1 == null)))
                return false;
            if (A_1.Length == 0)
                return false;

            try
            {
                int typeCode = Convert.ToInt32(A_1);
                if ((string.Compare(A_0, VSDataType.SQL_TYPE_CHAR, true) == 0)
                    || (string.Compare(A_0, VSDataType.SQL_TYPE_CHARACTER, true) == 0)
                    || (string.Compare(A_0, VSDataType.SQL_TYPE_VARCHAR, true) == 0)
                    || (string.Compare(A_0, VSDataType.SQL_TYPE_LONGVARCHAR, true) == 0)
                    || (string.Compare(A_0, VSDataType.SQL_TYPE_LONGVARCHAR_NOSPACE, true) == 0))
                {
                    if ((typeCode == 0) || (typeCode == -2) || (typeCode == -3))
                        return true;
                }
            }
            catch
            {
            }

            if ((string.Compare(A_1, "B", true) != 0))
                return false;

            return true;
        }

        public void GenerateName()
        {
            DataConn objDataConn = (DataConn)Parent;
            if ((objDataConn != null) && (objDataConn.VsConnInst != null))
            {
                string counterKey = ServerObject.FirstObjectGuid + objDataConn.VsConnInst.GetConnGuid();
                MExtensionFactory.AddCounter(counterKey);
                Name = Name + MExtensionFactory.IncrementCounter(counterKey).ToString();
                return;
            }
            Name = Name + NameCounter++;
        }

        void processIndexes(XmlDocument A_0, XmlNode A_1)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                if ((ListOfIndexes == null) || (ListOfIndexes.Count == 0))
                    return;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in GetXML for Table - Indexes");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
        }

        public void ApplyIndexesXml(string A_0, DesignerOpenMode A_1)
        {
            try
            {
                if (A_1 == DesignerOpenMode.NEW)
                    return;

                if (A_0.Trim().Length == 0)
                    return;

                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(A_0);

                XmlNodeList objIndexsParentlist = objDoc.SelectNodes("INDEXS/INDEX");
                if (((objIndexsParentlist == null)))
                    return;

                System.Collections.IEnumerator objIndexEnum = objIndexsParentlist.GetEnumerator();
                IndexDefinition indexProp = null;
                XmlNode objChildNode = null;
                XmlNode objIndexTypeNode;
                string reverseScans;
                string indexTypeName;
                string xmlIndexType;
                string uniqueRule;
                string quote;
                XmlNodeList objIndexColumnNodes;
                while (objIndexEnum.MoveNext())
                {
                    XmlNode objIndexNode = objIndexEnum.Current as XmlNode;
                    objIndexTypeNode = objIndexNode.SelectSingleNode("INDEXTYPE");
                    if ((objIndexTypeNode == null))
                        objIndexTypeNode = objIndexNode.SelectSingleNode("indextype");

                    if (((null == objIndexNode)))
                        continue;

                    if (((null == objIndexTypeNode)))
                        continue;

                    indexProp = new IndexDefinition();

                    if (A_1 == DesignerOpenMode.UNKNOWN)
                        indexProp.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());

                    objChildNode = null;
                    objChildNode = objIndexNode.SelectSingleNode("INDNAME");
                    if ((objChildNode == null))
                        objChildNode = objIndexNode.SelectSingleNode("indname");
                    if (((null != objChildNode)))
                        indexProp.Name = objChildNode.InnerXml;

                    objChildNode = null;
                    objChildNode = objIndexNode.SelectSingleNode("INDSCHEMA");
                    if ((objChildNode == null))
                        objChildNode = objIndexNode.SelectSingleNode("indschema");
                    if (((null != objChildNode)))
                    {
                        indexProp.Definition(SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml));
                        indexProp.SetSchema(indexProp.Definition());
                    }

                    objChildNode = null;
                    objChildNode = objIndexNode.SelectSingleNode("TABNAME");
                    if ((objChildNode == null))
                        objChildNode = objIndexNode.SelectSingleNode("tabname");
                    if (((null != objChildNode)))
                        indexProp.Storage(objChildNode.InnerXml);

                    indexProp.Name = SQLIdentifierFormatter.FormatModelIdentifier(indexProp.Name);
                    indexProp.Storage(SQLIdentifierFormatter.FormatModelIdentifier(indexProp.Storage()));
                    indexProp.Method(GetSchema());

                    objChildNode = null;
                    if ((objIndexNode.SelectSingleNode("PCTFREE") != null))
                        indexProp.Tablespace(objIndexNode.SelectSingleNode("PCTFREE").InnerXml);

                    if ((objIndexNode.SelectSingleNode("MINPCTUSED") != null))
                        indexProp.Partitioning(objIndexNode.SelectSingleNode("MINPCTUSED").InnerXml);

                    reverseScans = null;
                    objChildNode = null;
                    objChildNode = objIndexNode.SelectSingleNode("REVERSE_SCANS");
                    if (((null != objChildNode)))
                    {
                        reverseScans = objChildNode.InnerXml;
                        if ((reverseScans.Trim().ToUpper() == "N"))
                            indexProp.IsSystemDefined(true);
                        if ((reverseScans.Trim().ToUpper() == "Y"))
                            indexProp.IsSystemDefined(false);
                    }

                    objChildNode = objIndexNode.SelectSingleNode("USER_DEFINED");
                    if ((objChildNode == null))
                        objChildNode = objIndexNode.SelectSingleNode("user_defined");
                    if (((null != objChildNode)))
                    {
                        if ((objChildNode.InnerXml == "1"))
                            indexProp.IsClustered(false);
                        else
                            indexProp.IsClustered(true);
                    }

                    indexTypeName = null;
                    objChildNode = null;
                    objChildNode = objIndexNode.SelectSingleNode("INDEXTYPE");
                    if ((objChildNode == null))
                        objChildNode = objIndexNode.SelectSingleNode("indextype");
                    if (((null != objChildNode)))
                    {
                        xmlIndexType = objChildNode.InnerXml;
                        if ((xmlIndexType.Trim().ToUpper() == "REG"))
                        {
                            indexTypeName = "Relational Index";
                            indexProp.Table(indexTypeName);
                            indexProp.IsPartitioned(false);
                        }
                        else if ((xmlIndexType.Trim().ToUpper() == "CLUS"))
                        {
                            indexTypeName = "Relational Index";
                            indexProp.Table(indexTypeName);
                            indexProp.IsPartitioned(true);
                        }
                        else if ((xmlIndexType.Trim().ToUpper() == "XVIL"))
                        {
                            indexTypeName = "XML Index";
                            indexProp.Table(indexTypeName);
                        }
                        else if ((objIndexNode.SelectSingleNode("PATTERN") != null) && (objIndexNode.SelectSingleNode("PATTERN").InnerXml.Length > 0))
                        {
                            indexTypeName = "XML Index";
                            indexProp.Table(indexTypeName);
                        }
                        else if ((objIndexNode.SelectSingleNode("TYPENAME") != null) && (objIndexNode.SelectSingleNode("TYPENAME").InnerXml.ToUpper() != "XML"))
                        {
                            indexTypeName = "Relational Index";
                            indexProp.Table(indexTypeName);
                            indexProp.IsPartitioned(false);
                        }
                        else if ((objIndexNode.SelectSingleNode("typename") != null) && (objIndexNode.SelectSingleNode("typename").InnerXml.ToUpper() != "XML"))
                        {
                            indexTypeName = "Relational Index";
                            indexProp.Table(indexTypeName);
                            indexProp.IsPartitioned(false);
                        }
                    }

                    // for Clusteringvalue
                    if ((objIndexNode.SelectSingleNode("CLUSTERING") != null))
                    {
                        if ((objIndexNode.SelectSingleNode("CLUSTERING").InnerXml.ToUpper() == "Y"))
                            indexProp.IsPartitioned(true);
                        else
                            indexProp.IsPartitioned(false);
                    }

                    if ((objIndexNode.SelectSingleNode("PATTERN") != null))
                        indexProp.Alias(objIndexNode.SelectSingleNode("PATTERN").InnerXml);

                    if ((objIndexNode.SelectSingleNode("DATATYPE") != null))
                        indexProp.Description(objIndexNode.SelectSingleNode("DATATYPE").InnerXml);

                    uniqueRule = null;
                    objChildNode = null;
                    objChildNode = objIndexNode.SelectSingleNode("UNIQUERULE");
                    if ((objChildNode == null))
                        objChildNode = objIndexNode.SelectSingleNode("uniquerule");
                    if (((null != objChildNode)))
                    {
                        uniqueRule = objChildNode.InnerXml;
                        if ((uniqueRule.Trim().ToUpper() == "U") || (uniqueRule.Trim().ToUpper() == "P") || (uniqueRule.Trim().ToUpper() == "0"))
                            indexProp.IsEnabled(true);
                        else
                            indexProp.IsEnabled(false);
                    }

                    if ((objIndexNode.SelectSingleNode("REMARKS") != null))
                        indexProp.Comment = objIndexNode.SelectSingleNode("REMARKS").InnerXml;

                    quote = "\"";
                    objIndexColumnNodes = null;
                    if ((indexProp.Name.IndexOf("\"") < 0))
                        objIndexColumnNodes = objDoc.SelectNodes("INDEXS/INDEX[INDNAME=" + quote + indexProp.Name + quote + "]");
                    else
                        objIndexColumnNodes = objDoc.SelectNodes("INDEXS/INDEX[INDNAME=" + quote + indexProp.Name.Replace("\"", "") + quote + "]");

                    if ((objIndexColumnNodes == null) || (objIndexColumnNodes.Count == 0))
                        objIndexColumnNodes = objDoc.SelectNodes("INDEXS/INDEX[indname=" + quote + indexProp.Name.Replace("\"", "") + quote + "]");

                    if ((indexProp.GetIndexType() != null))
                    {
                        if ((indexProp.GetIndexType().ToUpper() == "XML INDEX"))
                        {
                            indexProp.Qualifier(objIndexColumnNodes[0].SelectSingleNode("COLNAME").InnerXml);
                        }
                        else
                        {
                            System.Collections.IEnumerator objIndexColEnum = objIndexColumnNodes.GetEnumerator();
                            DataTable idxTable = new DataTable();
                            idxTable.Columns.Add(ResourceStrings.loadString("COL_SEL_WGT_NAME"), typeof(System.String));
                            idxTable.Columns.Add(ResourceStrings.loadString("COL_SEL_WGT_DATATYPE"), typeof(System.String));
                            idxTable.Columns.Add(ResourceStrings.loadString("COL_SEL_WGT_ORDER"), typeof(System.String));
                            indexProp.Columns(idxTable);

                            // the columns are added in the order of their column sequence
                            string expectedColSeq = "1";
                            bool rescan = false;
                            object[] objects;
                            XmlNode indexColNode;
                            XmlNode objColSeqNode;
                            string colOrder;
                            while (objIndexColEnum.MoveNext())
                            {
                                objects = new object[3];
                                indexColNode = objIndexColEnum.Current as XmlNode;
                                objColSeqNode = indexColNode.SelectSingleNode("COLSEQ");
                                if ((objColSeqNode == null))
                                    objColSeqNode = indexColNode.SelectSingleNode("colseq");

                                if ((objColSeqNode != null))
                                {
                                    if ((objColSeqNode.InnerText != expectedColSeq) && (objColSeqNode.InnerText != "0"))
                                    {
                                        rescan = true;
                                        continue;
                                    }
                                    expectedColSeq = (int.Parse(objColSeqNode.InnerText) + 1).ToString();
                                }

                                if ((indexColNode == null))
                                    continue;

                                objChildNode = indexColNode.SelectSingleNode("COLNAME");
                                if ((objChildNode == null))
                                    objChildNode = indexColNode.SelectSingleNode("colname");
                                if (((null != objChildNode)))
                                    objects[0] = SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml);

                                colOrder = null;
                                objChildNode = indexColNode.SelectSingleNode("COLORDER");
                                if ((objChildNode == null))
                                    objChildNode = indexColNode.SelectSingleNode("colorder");
                                if (((null != objChildNode)))
                                {
                                    colOrder = objChildNode.InnerXml;
                                    if ((colOrder.Trim().ToUpper() == "A"))
                                        objects[2] = "Asc";
                                    if ((colOrder.Trim().ToUpper() == "D"))
                                        objects[2] = "Desc";
                                }

                                objChildNode = indexColNode.SelectSingleNode("TYPENAME");
                                if ((objChildNode == null))
                                    objChildNode = indexColNode.SelectSingleNode("typename");
                                if (((null != objChildNode)))
                                    objects[1] = objChildNode.InnerXml;

                                idxTable.Columns[0].Unique = true;
                                try
                                {
                                    idxTable.Rows.Add(objects);
                                }
                                catch
                                {
                                }

                                if (rescan)
                                {
                                    rescan = false;
                                    objIndexColEnum.Reset();
                                }
                            }
                        }
                    }

                    if ((ListOfIndexes == null))
                        ListOfIndexes = new List<IIndex>();

                    if ((indexProp.Name == null))
                        continue;

                    if ((!Indexes.ContainsKey(indexProp.Name)))
                    {
                        Indexes.Add(indexProp.Name, indexProp);
                        ListOfIndexes.Add(indexProp);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in setting xml for Indexes");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }
        }


        public override Core GetDependencies()
        {
            Table thisClone = base.GetDependencies() as Table;

            if (((thisClone == null)))
                return null;
            try
            {
                thisClone.UniqueKeys = new System.Collections.SortedList();
                thisClone.ForeignKeys = new System.Collections.SortedList();
                thisClone.Indexes = new System.Collections.SortedList();
                thisClone.CheckConstraints = new System.Collections.SortedList();
                thisClone.SetPrivileges(new List<IPrivilege>());


                if ((PrimaryKey != null))
                {
                    PrimaryKey.Parent = null;
                    thisClone.PrimaryKey = (PrimaryKey)PrimaryKey.Clone();
                }

                System.Collections.IEnumerator keyEnum;

                keyEnum = UniqueKeys.Keys.GetEnumerator();

                while (keyEnum.MoveNext())
                {
                    Core ukey = UniqueKeys[keyEnum.Current] as Core;

                    ukey.Parent = null;
                    Core ukeyClone = ukey.Clone();

                    thisClone.UniqueKeys.Add(keyEnum.Current, ukeyClone);
                }

                keyEnum = ForeignKeys.Keys.GetEnumerator();

                while (keyEnum.MoveNext())
                {
                    Core fkey = ForeignKeys[keyEnum.Current] as Core;

                    fkey.Parent = null;
                    Core fkeyClone = fkey.Clone();

                    thisClone.ForeignKeys.Add(keyEnum.Current, fkeyClone);
                }

                keyEnum = Indexes.Keys.GetEnumerator();

                while (keyEnum.MoveNext())
                {
                    Core iKey = Indexes[keyEnum.Current] as Core;

                    iKey.Parent = null;
                    Core iKeyClone = iKey.Clone();

                    thisClone.Indexes.Add(keyEnum.Current, iKeyClone);
                }

                keyEnum = CheckConstraints.Keys.GetEnumerator();

                while (keyEnum.MoveNext())
                {
                    Core ccKey = CheckConstraints[keyEnum.Current] as Core;

                    ccKey.Parent = null;
                    Core ccKeyClone = ccKey.Clone();

                    thisClone.CheckConstraints.Add(keyEnum.Current, ccKeyClone);
                }


                if ((PrivilegeList() != null))
                {
                    int k = 0;
                    while (k < PrivilegeList().Count)
                    {
                        Privilege privProp = PrivilegeList()[k] as Privilege;
                        Privilege privClone = (Privilege)privProp.Clone();
                        thisClone.PrivilegeList().Add(privClone);
                        k++;
                    }
                }
            }
            catch (System.Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error occurred during clone of Table object");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }

            return thisClone;
        }

        //methods overridden from VSDbProviderObject
        public override int CreateInDatabase(string A_0)
        {
            return ((VSProviderObjectBase<ITable>)((DataConn)Parent).VsConnInst.TablesFolderProvider).ExecuteCreateObject(this, A_0);
        }

        public override int AlterInDatabase(IServerCore A_0, string A_1)
        {
            return ((VSProviderObjectBase<ITable>)((DataConn)Parent).VsConnInst.TablesFolderProvider).ExecuteAlterObject(this, (ITable)A_0, A_1);
        }

        public override int DropFromDatabase(string A_0)
        {
            return ((VSProviderObjectBase<ITable>)((DataConn)Parent).VsConnInst.TablesFolderProvider).ExecuteDropObject(this, A_0);
        }

        public override UIPropertyClass UIPropertiesInst_CreateParam()
        {
            return ((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.TablesFolderProvider).UIParamPropertiesInst;
        }

        public override UIPropertyClass GetProperties()
        {
            return ((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.TablesFolderProvider).UIPropertiesInst;
        }
        public override UIPropertyClass UIPropertiesInst_CreateUIPropParam()
        {
            ((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.TablesFolderProvider).CreateUIParamPropertyInst();
            return ((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.TablesFolderProvider).UIParamPropertiesInst;
        }

        public override UIPropertyClass UIPropertiesInst_InitUIPropParam()
        {
            ((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.TablesFolderProvider).InitializeUIParamPropertyInst(this);
            return ((VSDbProviderObjectBase)((DataConn)Parent).VsConnInst.TablesFolderProvider).UIParamPropertiesInst;
        }

        public System.Data.DataTable QueryTable(string A_0, string A_1)
        {
            return ((DataConn)Parent).VsConnInst.TablesFolderProvider.ExecuteTable(A_0, A_1);
        }

        public void UpdateTableData(string command, string tableName, System.Data.DataSet data)
        {
            ((DataConn)Parent).VsConnInst.TablesFolderProvider.UpdateTable(command, tableName, data);
        }

        // implementation of ICore interface - methods

        public override System.Collections.ArrayList GetPrivileges()
        {
            DataConn parentDataConn = (DataConn)Parent;

            if (((parentDataConn == null)) || ((parentDataConn.VsConnInst == null)) ||
                ((parentDataConn.VsConnInst.ListOfFeatures == null)))
                return null;

            return ((VSDbProviderObjectBase)parentDataConn.VsConnInst.PrivilegeTableObjectProvider).GetPrivileges();
        }

        void processPrivileges(XmlDocument A_0, XmlNode A_1)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);

                if ((PrivilegeList() == null) || (PrivilegeList().Count == 0))
                    return;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in GetXML for Table- Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceInfo);
        }

        public override void OpenDesigner(string A_0, DesignerOpenMode A_1)
        {
            try
            {
                if (((A_0 == null)))
                    return;

                if (A_0.Trim().Length == 0)
                    return;

                if (((PrivilegeList() != null) && (PrivilegeList().Count != 0)))
                    PrivilegeList().Clear();

                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(A_0);

                XmlNodeList objDbPrivilegesParentlist = objDoc.SelectNodes("PRIVILEGETABLES/PRIVILEGETABLE");
                System.Collections.IEnumerator objDbPrivilegesEnum = objDbPrivilegesParentlist.GetEnumerator();

                XmlNode objChildNode = null;

                Privilege privilegesProp;
                string granteeType = "";
                System.Collections.SortedList metaPrivilegeList;
                while (objDbPrivilegesEnum.MoveNext())
                {
                    XmlNode objPrivilegeNode = objDbPrivilegesEnum.Current as XmlNode;

                    if (((null == objPrivilegeNode)))
                        continue;

                    privilegesProp = new Privilege();
                    metaPrivilegeList = new System.Collections.SortedList();
                    if (A_1 == DesignerOpenMode.UNKNOWN)
                    {
                        privilegesProp.SetActionFlag(ServerObject.ACTION_FLAG.NONE.ToString());
                    }

                    granteeType = "";
                    objChildNode = null;
                    objChildNode = objPrivilegeNode.SelectSingleNode("GRANTEE");
                    if (((null != objChildNode)))
                    {
                        privilegesProp.AuthName(SQLIdentifierFormatter.FormatModelIdentifier(objChildNode.InnerXml));
                    }

                    objChildNode = null;
                    if (specialFeatureSupported)
                    {
                        objChildNode = objPrivilegeNode.SelectSingleNode("Select".ToUpper());
                        GetMetaPrivileges((objChildNode != null) ? objChildNode.InnerXml : null, ref metaPrivilegeList);
                    }
                    else
                    {
                        objChildNode = objPrivilegeNode.SelectSingleNode("Select".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Select", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("Insert".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Insert", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("Update".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Update", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("Delete".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Delete", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("Control".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Control", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("Index".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Index", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("Trigger".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Trigger", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("References".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("References", GetValueFromPrivilegeString(objChildNode.InnerXml));

                        objChildNode = null;
                        objChildNode = objPrivilegeNode.SelectSingleNode("Alter".ToUpper());
                        if (((null != objChildNode)))
                            metaPrivilegeList.Add("Alter", GetValueFromPrivilegeString(objChildNode.InnerXml));
                    }

                    privilegesProp.Values(metaPrivilegeList);

                    objChildNode = null;
                    objChildNode = objPrivilegeNode.SelectSingleNode("GRANTEETYPE");
                    if (((null != objChildNode)))
                    {
                        granteeType = objChildNode.InnerXml;
                    }

                    if ((granteeType.Trim().ToUpper().Equals("U")) || (granteeType.Trim().ToUpper().Equals("")))
                    {
                        privilegesProp.IsEnabled(true);
                    }
                    else
                    {
                        privilegesProp.IsEnabled(false);
                    }

                    privilegesProp.IsLocked(false);

                    if ((privilegesProp.IsEnabled()) && (privilegesProp.GetDependencies().Equals(GetSchema())))
                        continue;

                    PrivilegeList().Add(privilegesProp);
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in setting xml for Privileges");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.Message);
            }
        }

        string GetValueFromPrivilegeString(string A_0)
        {
            if ((A_0 != null))
            {
                if ((A_0.Trim().ToUpper().Equals("Y")))
                    return ResourceStrings.loadString("PRIVILEGE_YES");
                if ((A_0.Trim().ToUpper().Equals("G")))
                    return ResourceStrings.loadString("PRIVILEGE_GRANT");
                return ResourceStrings.loadString("PRIVILEGE_NO");
            }
            return null;
        }

        void GetMetaPrivileges(string A_0, ref System.Collections.SortedList A_1)
        {
            if (((A_0 != null)))
            {
                if (A_0.Contains("s"))
                    A_1.Add("Select", ResourceStrings.loadString("PRIVILEGE_YES"));
                else if (A_0.Contains("S"))
                    A_1.Add("Select", ResourceStrings.loadString("PRIVILEGE_GRANT"));
                else
                    A_1.Add("Select", ResourceStrings.loadString("PRIVILEGE_NO"));

                if (A_0.Contains("i"))
                    A_1.Add("Insert", ResourceStrings.loadString("PRIVILEGE_YES"));
                else if (A_0.Contains("I"))
                    A_1.Add("Insert", ResourceStrings.loadString("PRIVILEGE_GRANT"));
                else
                    A_1.Add("Insert", ResourceStrings.loadString("PRIVILEGE_NO"));

                if (A_0.Contains("u"))
                    A_1.Add("Update", ResourceStrings.loadString("PRIVILEGE_YES"));
                else if (A_0.Contains("U"))
                    A_1.Add("Update", ResourceStrings.loadString("PRIVILEGE_GRANT"));
                else
                    A_1.Add("Update", ResourceStrings.loadString("PRIVILEGE_NO"));

                if (A_0.Contains("d"))
                    A_1.Add("Delete", ResourceStrings.loadString("PRIVILEGE_YES"));
                else if (A_0.Contains("D"))
                    A_1.Add("Delete", ResourceStrings.loadString("PRIVILEGE_GRANT"));
                else
                    A_1.Add("Delete", ResourceStrings.loadString("PRIVILEGE_NO"));

                if (A_0.Contains("x"))
                    A_1.Add("Index", ResourceStrings.loadString("PRIVILEGE_YES"));
                else if (A_0.Contains("X"))
                    A_1.Add("Index", ResourceStrings.loadString("PRIVILEGE_GRANT"));
                else
                    A_1.Add("Index", ResourceStrings.loadString("PRIVILEGE_NO"));

                if (A_0.Contains("r"))
                    A_1.Add("References", ResourceStrings.loadString("PRIVILEGE_YES"));
                else if (A_0.Contains("R"))
                    A_1.Add("References", ResourceStrings.loadString("PRIVILEGE_GRANT"));
                else
                    A_1.Add("References", ResourceStrings.loadString("PRIVILEGE_NO"));

                if (A_0.Contains("a"))
                    A_1.Add("Alter", ResourceStrings.loadString("PRIVILEGE_YES"));
                else if (A_0.Contains("A"))
                    A_1.Add("Alter", ResourceStrings.loadString("PRIVILEGE_GRANT"));
                else
                    A_1.Add("Alter", ResourceStrings.loadString("PRIVILEGE_NO"));
            }
        }

        public override bool IsDirty(Core A_0)
        {
            DataConn objDataConn;
            try
            {
                if (((A_0 == null)))
                    return false;

                Table newTableProp = A_0 as Table;
                if (((newTableProp == null)))
                    return false;

                string newXML = newTableProp.GetXML();
                string oldXML = GetXML();

                if ((String.Compare(newXML, oldXML, false) != 0))
                    return true;

                objDataConn = (DataConn)Parent;

                if (((base.HasIndexChanges(A_0, objDataConn) == true)))
                    return true;

                if (((base.HasTriggerChanges(A_0, objDataConn) == true)))
                    return true;

                if (((objDataConn == null) || (objDataConn.VsConnInst == null)))
                    return false;

                string grants = ((VSProviderObjectBase<IPrivilege>)objDataConn.VsConnInst.PrivilegeTableObjectProvider).GetGrantRevokeStatement(newTableProp.PrivilegeList(), PrivilegeList(), (IServerCore)newTableProp);

                if ((grants != null))
                {
                    if ((grants.Trim().Length != 0))
                        return true;
                }

                return false;
            }
            catch (VSCreateDDLException e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, e.StackTrace);
                return true;
            }
            catch (System.Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OBJECTEXPLORER).TraceError, "Error in isDirtyMethod:" + e.Message);
                return false;
            }

        }
    }
}
