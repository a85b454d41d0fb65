/*
 * Holds the data model behind a tree of result-set tables and their columns, and the tree nodes
 * that edit that model. DataMapTableObject owns an ArrayList of DataMapColumnObject entries, and
 * each column points back to its table through ParentTable. Both types write DA_TABLE_MAP and
 * DA_COLUMN_MAP elements, either by appending XmlNodes (ToXML) or by streaming to an XmlTextWriter
 * (GetXML), and read them back in FromXML. DataTblTreeNode links each model object to a TreeNode
 * in both directions and keeps the table list of the Manager, or of ResultDef when Manager is
 * null, at the same indexes as its child nodes. Adding, removing and moving nodes updates that
 * list and renumbers the "TableN" source names.
 */
using System; 
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.ComponentModel.Design;
using Microsoft.VisualStudio;
using IBM.Data.Tools.db2vcmui.nongui;
using EnvDTE;
using Microsoft.VisualStudio.OLE.Interop;
namespace IBM.Data.Tools.db2vcmui.gui
{
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	/// <summary>
	/// Base for mapping objects; its virtual members do nothing or return defaults, and the table
	/// and column subclasses override them.
	/// </summary>
	public class UIDataMappingObject
	{
		/// <summary>
		/// Set by the DataTblTreeNode constructor and, for columns, again by
		/// DataMapTableObjectTreeNode.AddTheNode.
		/// </summary>
		public TreeNode UINode;

		public bool Selected=false;

		public UIDataMappingObject()
		{
		}

		public UIDataMappingObject(XmlNode node)
		{
		}

		/// <summary>
		/// The base version ignores its argument and returns this same instance rather than a copy.
		/// </summary>
		public virtual UIDataMappingObject Clone(object o)
		{
			return this;
		}

		public UIDataMappingObject(DataTblTreeNode node)
		{
			UINode = node;
		}

		public virtual void GetXML(XmlTextWriter writer)
		{
		}

		public virtual void FromXML(XmlNode node)
		{

		}

		public virtual void ToXML(XmlNode root)
		{
		}

		public virtual string FullName 
		{
			get{return null;}
			set{}

		}

		/// <summary>
		/// Creates the element in the document that owns nodeToBeAppended, sets its text, appends
		/// it as the last child and returns it, so callers can nest more children under it, as
		/// ToXML does with DA_COLUMN_MAPPING_LIST.
		/// </summary>
		protected XmlNode CreateAndAppaendNode(string XMLTag, string val, XmlNode nodeToBeAppended)
		{
			XmlNode node = nodeToBeAppended.OwnerDocument.CreateNode(XmlNodeType.Element,XMLTag,"");
			node.InnerText = val;
			nodeToBeAppended.AppendChild(node);
			return node;
		}


	}




	/// <summary>
	/// One result-set table: target name, source name, schema and the ordered column list.
	/// </summary>
	public class DataMapTableObject : UIDataMappingObject
	{
		public string m_tableName;

		public string m_SourceTableName;

		public System.Collections.ArrayList ListOfColumns;

		/// <summary>
		/// Shared by all instances, and each constructor that names both fields uses two values:
		/// the first default object gets RESULTSET0 and Table1, and the next gets RESULTSET2 and
		/// Table3.
		/// </summary>
		private static int id = 0;

		public string m_schemaName;

		/// <summary>
		/// Selected-column count; the NumSelectedColumns setter uses it to switch the node font
		/// between bold and regular.
		/// </summary>
		private int m_numSelectedColumns = 0;

		public string SourceTableName 
		{
			get{return m_SourceTableName;}
			set
			{
				m_SourceTableName = value;
				// Any casing of "table" becomes "Table". Other values, including null and blank,
				// are stored unchanged, and the comparison does not trim, so " table" is kept as
				// given.
				if (m_SourceTableName != null && m_SourceTableName.Trim().Length != 0 && m_SourceTableName.ToLowerInvariant().Equals("table"))
				{
					m_SourceTableName = "Table";
				}
			}
		}

		/// <summary>
		/// The new table takes its column list from o when o is an ArrayList, using that same list
		/// object, or gets an empty list otherwise. UINode is not set on the copy.
		/// </summary>
		public override UIDataMappingObject Clone(Object o)
		{
			System.Collections.ArrayList m_cols = o as System.Collections.ArrayList;

			DataMapTableObject dmto = new DataMapTableObject();
			dmto.SourceTableName = SourceTableName;
			dmto.m_tableName = m_tableName;
			dmto.m_schemaName = m_schemaName;

			if (m_cols == null) 
			{
				m_cols = new System.Collections.ArrayList();
			}

			dmto.ListOfColumns = m_cols;
			m_numSelectedColumns = 0;
			return dmto;
		}

		public int NumSelectedColumns
		{
			get
			{
				return m_numSelectedColumns;
			}

			// The font changes only when the count reaches 0 (regular) or 1 (bold). Counting up
			// from 0 makes the node bold at the first selection, and it stays bold until the count
			// returns to 0. This needs UINode to be attached to a TreeView.
			set
			{
				m_numSelectedColumns = value;
				if (m_numSelectedColumns == 0)
				{
					if (UINode != null && UINode.TreeView != null)
					{
						UINode.NodeFont = new System.Drawing.Font(UINode.TreeView.Font, FontStyle.Regular);
					}
				}
				else
					if (m_numSelectedColumns == 1)
				{
					if (UINode != null && UINode.TreeView != null)
					{
						UINode.NodeFont = new System.Drawing.Font(UINode.TreeView.Font, FontStyle.Bold);
					}
				}
				
			}

		}

		public DataMapTableObject() : base()
		{
			ListOfColumns = new System.Collections.ArrayList();
			TableName = "RESULTSET" + id++;
			SourceTableName = "Table" + id++;
		}

		
		public string SchemaName
		{
			set
			{
				// The value is stored after Utilities.FormatUserIdentifier; ToXML and GetXML write
				// it through Utilities.ParseUserIdentifier.
				m_schemaName = Utilities.FormatUserIdentifier(value);
			}
				
				
			get
			{
				return m_schemaName;
			}
		}

		public string TableName
		{
			set
			{
				m_tableName = value;
			}
				
				
			get
			{
				return m_tableName;
			}
		}




		/// <summary>
		/// This constructor and the others that take a tree node use the "Table_" prefix.
		/// AddTheNode later overwrites SourceTableName based on position.
		/// </summary>
		public DataMapTableObject(DataTblTreeNode node) : base(node)
		{
			ListOfColumns = new System.Collections.ArrayList();
			TableName = "RESULTSET" + id++;
			SourceTableName = "Table_" + id++;
		}

		/// <summary>
		/// The values read are appended to the existing ListOfColumns, not swapped in for it.
		/// Without a DA_COLUMN_MAPPING_LIST the method returns with only the names set. The schema
		/// passes through FormatModelIdentifier and then through the SchemaName setter.
		/// </summary>
		public override void FromXML(XmlNode node)
		{
			TableName = Utilities.GetChildNodeToString(node,"DATASET_TBL_NAME");
			SourceTableName = Utilities.GetChildNodeToString(node,"SOURCE_TBL_NAME");
			SchemaName = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(node,"SCHEMA_NAME"));
			XmlNode colist = node.SelectSingleNode("DA_COLUMN_MAPPING_LIST");

			if(colist == null)
				return;
				
			XmlNodeList xcolChildren = colist.SelectNodes("DA_COLUMN_MAP");

			if (xcolChildren == null)
				return;

			foreach( XmlNode child in xcolChildren)
			{
				DataMapColumnObject column = new DataMapColumnObject(child);
				// Columns read from XML have no parent of their own, so the back-reference is set
				// here.
				column.ParentTable= this;
				ListOfColumns.Add(column);
			}
		}


		/// <summary>
		/// Appends a DA_TABLE_MAP under root. SCHEMA_NAME is written only when the schema is
		/// non-null, and the column list element is written even when there are no columns.
		/// </summary>
		public override void ToXML(XmlNode root)
		{
			XmlNode tbl = root.OwnerDocument.CreateNode(XmlNodeType.Element,"DA_TABLE_MAP","");
			root.AppendChild(tbl);
			CreateAndAppaendNode("DATASET_TBL_NAME",TableName,tbl);
			CreateAndAppaendNode("SOURCE_TBL_NAME",SourceTableName,tbl);
			if (SchemaName != null) 
				CreateAndAppaendNode("SCHEMA_NAME",Utilities.ParseUserIdentifier(SchemaName),tbl);

			XmlNode colist = CreateAndAppaendNode("DA_COLUMN_MAPPING_LIST",null,tbl);
			
			foreach (DataMapColumnObject col in ListOfColumns) 
			{
				col.ToXML(colist);
			}
		}

		public override void GetXML(XmlTextWriter writer)
		{
			writer.WriteStartElement("DA_TABLE_MAP");
			writer.WriteElementString("DATASET_TBL_NAME",TableName);
			writer.WriteElementString("SOURCE_TBL_NAME",SourceTableName);
			// Unlike ToXML, a blank schema is also skipped here.
			if (SchemaName != null && SchemaName.Trim().Length != 0) 
				writer.WriteElementString("SCHEMA_NAME", Utilities.ParseUserIdentifier(SchemaName));
			writer.WriteStartElement("DA_COLUMN_MAPPING_LIST");
			foreach(DataMapColumnObject col in ListOfColumns)
				col.GetXML(writer);
			writer.WriteEndElement(); // End Mapping List
			// Closes DA_TABLE_MAP; each WriteStartElement above must be matched in this order.
			writer.WriteEndElement();
			
		}

		public override string FullName 
		{
			get
			{
				string tN = TableName;
				// Qualifies the table name with the schema.
				return Utilities.CombineTheNames(SchemaName, tN,null);
			}

		}
		/// <summary>
		/// The given list is used as is, so later changes to the columns are visible through the
		/// caller's reference too.
		/// </summary>
		public DataMapTableObject(DataTblTreeNode node, string tblName, System.Collections.ArrayList listOfColumns) : base(node)
		{
			ListOfColumns = listOfColumns;
			TableName = tblName;
			SourceTableName = "Table_" + id++;
		}

		public DataMapTableObject(DataTblTreeNode node, string tblName) : base(node)
		{
			ListOfColumns = new System.Collections.ArrayList();
			TableName = tblName;
			SourceTableName = "Table_" + id++;
		}

	}

	/// <summary>
	/// One column mapping: the source column name, the data-set column name, type details from
	/// DType and key and auto-increment flags.
	/// </summary>
	public class DataMapColumnObject : UIDataMappingObject
	{
		public string SourceName;

		public string TargetName;

		private string m_name;

		public string Scale="0";

		public string Percision="0";

		public string DataType="";

		/** Direct logical parent. 
		 */
		public DataMapTableObject ParentTable = null;

		/// <summary>
		/// Numbers new columns only when they are created without a parent table.
		/// </summary>
		internal static int ID = 0;

		/** DB2Data Type
		 */
		public IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType DType;

		public bool Nullable = true;

		public bool IsPrimaryKey = false;

		public bool IsUniqueKey = false;

		public bool IsReadOnly = false;

		public int  MaxLength = 0;

		public bool IsAutoIncrement = false;

		public int   AutoIncrementSeed = 0;

		public int   AutoIncrementStep = 0;

		public DataMapColumnObject() : base(){}

		public string Name
		{
			set
			{
				m_name = value;
			}
			get
			{
				return m_name;
			}
		}

		/// <summary>
		/// A column under a table is qualified by the table's FullName, which includes the schema;
		/// otherwise the plain Name is returned.
		/// </summary>
		public override string FullName 
		{
			get
			{
				if (ParentTable != null)
					return Utilities.CombineTheNames(ParentTable.FullName, m_name,null);

				return Name;
			}

		}

		/// <summary>
		/// The argument becomes the new parent. It must be null or a DataMapTableObject; any other
		/// UIDataMappingObject makes the cast throw InvalidCastException. DType is copied through
		/// DType.Clone when present.
		/// </summary>
		public override UIDataMappingObject Clone(Object o)
		{
			UIDataMappingObject otable = o as UIDataMappingObject;

			DataMapColumnObject dmco = new DataMapColumnObject();
			dmco.SourceName = SourceName;
			dmco.TargetName = TargetName;
			dmco.Name = Name;
			dmco.ParentTable = (DataMapTableObject)otable;

			if (DType != null)
				dmco.DType = DType.Clone();

			dmco.Nullable = Nullable;
			dmco.IsReadOnly = IsReadOnly;
			dmco.IsUniqueKey = IsUniqueKey;
			dmco.IsPrimaryKey = IsPrimaryKey;
			dmco.IsAutoIncrement = IsAutoIncrement;
			dmco.AutoIncrementSeed = AutoIncrementSeed;
			dmco.AutoIncrementStep = AutoIncrementStep;
			dmco.MaxLength = MaxLength;
			dmco.DataType = this.DataType;
			return dmco;
		}

		/// <summary>
		/// ParentTable stays null here; DataMapTableObject.FromXML sets it after construction.
		/// </summary>
		public DataMapColumnObject(XmlNode node)
		{
			FromXML(node);
		}

		public DataMapColumnObject(DataTblTreeNode node, string name, string src, string targ, DataMapTableObject parentTable, IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType dtype) : base(node)
		{
			Name = name;
			SourceName=src;
			TargetName=targ;
			ParentTable = parentTable; 
			DType = dtype;
			Nullable = true;
			AutoIncrementStep = 0;
			AutoIncrementSeed = 0;
			IsAutoIncrement = false;
			IsPrimaryKey = false;
			IsUniqueKey = false;
			IsReadOnly = false;
			MaxLength = 0;
		}

		/** Reads a single column mapping.
		 * - Note this does not get parent information, but does
		 *  get all the children information
		 > */
		public override void FromXML(XmlNode node)
		{
			// Every flag and number must parse: Boolean.Parse needs "True" or "False" (any case),
			// and Int32.Parse needs an integer. Otherwise a FormatException stops the read and
			// leaves the rest of the fields as they were.
			Name = Utilities.GetChildNodeToString(node,"NAME");
			SourceName = Utilities.FormatModelIdentifier(Utilities.GetChildNodeToString(node,"SOURCE_COL_NAME"));
			TargetName = Utilities.GetChildNodeToString(node,"DATASET_COL_NAME");
			Nullable =Boolean.Parse(Utilities.GetChildNodeToBool(node,"NULLABLE"));
			IsReadOnly = Boolean.Parse(Utilities.GetChildNodeToBool(node,"ISREADONLY"));
			IsPrimaryKey = Boolean.Parse(Utilities.GetChildNodeToBool(node,"ISPRIMARYKEY"));
			IsUniqueKey = Boolean.Parse(Utilities.GetChildNodeToBool(node,"ISUNIQUEKEY"));
			IsAutoIncrement = Boolean.Parse(Utilities.GetChildNodeToBool(node,"ISAUTOINCREMENT"));
			AutoIncrementSeed = Int32.Parse(Utilities.GetChildNodeToInt(node,"AUTOINCREMENTSEED"));
			AutoIncrementStep = Int32.Parse(Utilities.GetChildNodeToInt(node,"AUTOINCREMENTSTEP"));
			MaxLength = Int32.Parse(Utilities.GetChildNodeToInt(node,"MAX_LENGTH"));

			// DType is replaced by the object that SelfInitialize returns for the
			// DB2_DATA_TYPE_SPECIFICS child.
			XmlNode ibmdb2node = node.SelectSingleNode("DB2_DATA_TYPE_SPECIFICS");
			this.DType = DType = new IBMDB2DataType();
			DType = DType.SelfInitialize(ibmdb2node);

			
		}

		/** Writes a single column mapping.
		 * - Note this does not write parent information, but does
		 *  write all the children information
		 >*/
		public override void GetXML(XmlTextWriter writer)
		{
			// bool.ToString writes "True" and "False", which FromXML's Boolean.Parse accepts. The
			// elements are written in a different order from ToXML.
			writer.WriteStartElement("DA_COLUMN_MAP");
			writer.WriteElementString("NAME",Name);
			writer.WriteElementString("SOURCE_COL_NAME",Utilities.ParseUserIdentifier(SourceName));
			writer.WriteElementString("DATASET_COL_NAME",TargetName);
			writer.WriteElementString("NULLABLE",Nullable.ToString());
			writer.WriteElementString("ISAUTOINCREMENT",IsAutoIncrement.ToString());
			writer.WriteElementString("ISPRIMARYKEY",IsPrimaryKey.ToString());
			writer.WriteElementString("ISUNIQUEKEY",IsUniqueKey.ToString());
			writer.WriteElementString("MAX_LENGTH",MaxLength.ToString());
			writer.WriteElementString("AUTOINCREMENTSEED",AutoIncrementSeed.ToString());
			writer.WriteElementString("AUTOINCREMENTSTEP",AutoIncrementStep.ToString());
			writer.WriteElementString("ISREADONLY",IsReadOnly.ToString());
			// DType must be set before writing; the default constructor leaves it null.
			DType.GetXML(writer);
			writer.WriteEndElement();
		}

		/** Appends a single column mapping.
		 * - Note this does not write parent information, but does
		 *  write all the children information
		 >*/
		public override void ToXML(XmlNode root)
		{
			XmlNode tbl = root.OwnerDocument.CreateNode(XmlNodeType.Element,"DA_COLUMN_MAP","");
			root.AppendChild(tbl);
			CreateAndAppaendNode("NAME",Name,tbl);
			CreateAndAppaendNode("SOURCE_COL_NAME",Utilities.ParseUserIdentifier(SourceName),tbl);
			CreateAndAppaendNode("DATASET_COL_NAME",TargetName,tbl);
			CreateAndAppaendNode("NULLABLE",Nullable.ToString(),tbl);
			CreateAndAppaendNode("ISREADONLY",IsReadOnly.ToString(),tbl);
			CreateAndAppaendNode("ISAUTOINCREMENT",IsAutoIncrement.ToString(),tbl);
			CreateAndAppaendNode("ISPRIMARYKEY",IsPrimaryKey.ToString(),tbl);
			CreateAndAppaendNode("ISUNIQUEKEY",IsUniqueKey.ToString(),tbl);
			CreateAndAppaendNode("MAX_LENGTH",MaxLength.ToString(),tbl);
			CreateAndAppaendNode("AUTOINCREMENTSTEP",AutoIncrementStep.ToString(),tbl);
			CreateAndAppaendNode("AUTOINCREMENTSEED",AutoIncrementSeed.ToString(),tbl);
			DType.ToXML(tbl);

		}

		/// <summary>
		/// The column is named after its position: a parent that already has 2 columns gives
		/// "SRC_COL_3". Without a parent, the static ID is used and then incremented, so the first
		/// such column is "SRC_COL_0". parentNode.Object must be null or a DataMapTableObject for
		/// the cast to succeed.
		/// </summary>
		public DataMapColumnObject(DataTblTreeNode parentNode) : base(parentNode)
		{

			ParentTable = (DataMapTableObject)parentNode.Object;
			
			int l;
			if (ParentTable != null ) 
				l = ParentTable.ListOfColumns.Count+1;
			else
				l = ID++;

			Name = "SRC_COL_" + l;
			SourceName=Name;
			TargetName=Name;
			// New columns default to VARCHAR with length 256.
			DType = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.ClassFactory(IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.SQL_TYPE_VARCHAR);
			DType.Length=256;
			Nullable = true;
			AutoIncrementSeed = 0;
			AutoIncrementStep = 0;
			IsUniqueKey = false;
			IsPrimaryKey = false;
			IsReadOnly = false;
			IsAutoIncrement = false;
			MaxLength = 0;
		
		}


	}

	/// <summary>
	/// Tree node bound to a mapping object. The base class acts as a container of table nodes, and
	/// its subclasses represent one table.
	/// </summary>
	public class DataTblTreeNode : TreeNode
	{
		public enum DataTblTreeNodeType
		{
			TABLE,
			COLUMN,
			UNKNOWN
		};

		/** Represents a database table
		 */
		public const int TABLE_NODE=0;

		/** Represents a Table Column
		 */
		public const int COLUMN_NODE=1;

		protected DataTblTreeNodeType m_nodeType = DataTblTreeNodeType.UNKNOWN;

		/** A data object
		 *  it stores the Data Mapping data
		 > */
		private UIDataMappingObject m_object;

		/** Non specific Manager
		 */
		protected DB2VSTblMappingWidgetManager Manager;

		/// <summary>
		/// Owner of the table list and of the ignore flag, used whenever Manager is null.
		/// </summary>
		public DB2ResultsetDefWidget ResultDef;

		/** Holder of a reference to another object
		 > */
		public Object AssignedObject;

		/// <summary>
		/// Links the node and the object both ways, so that obj.UINode points to this node.
		/// </summary>
		public DataTblTreeNode(UIDataMappingObject obj, string nodeText, DB2VSTblMappingWidgetManager manager) : base(nodeText)
		{
			m_object = obj;
			if (obj != null) 
				obj.UINode = this;
			Manager = manager;
		}

		public virtual bool IsColAlreadyInTheList(DataMapColumnObject o)
		{
			return false;
		}

		public virtual DataMapTableObject GetTheTableMappingObject()
		{
			return null;
		}

		public virtual bool UpdateTheName(string name)
		{
			return false;
		}

		public virtual void UpdateTheTableName(string name)
		{
		}

		public virtual void UpdateTheSourceColumn(string colName)
		{
		}

		public virtual void UpdateTheSourceTblName(string name)
		{
		}

		/// <summary>
		/// Clears every child node and the whole table list of the owner.
		/// </summary>
		public virtual void RemoveTheNode()
		{
			Nodes.Clear();
			if (Manager != null)
				Manager.m_listOfTables.Clear();
			else
				ResultDef.m_listOfTables.Clear();
		}		


		/// <summary>
		/// Swaps this table with its previous sibling in both the tree and the owner's list, which
		/// must be at the same indexes as the nodes. SourceTableName values are swapped back, so
		/// each name stays with its position: moving index 2 (Table2) up leaves the moved table at
		/// index 1 named Table1. The method does nothing for the first node, the view's top node,
		/// or a node without an Object.
		/// </summary>
		public virtual void MoveUp()
		{
			if(this.PrevNode == null || this == TreeView.TopNode)
				return;	
			if (Object == null)
				return;

			bool expanded = IsExpanded;			

			System.Windows.Forms.TreeNode parent = this.Parent;
			System.Windows.Forms.TreeNode prevNode = this.PrevNode;
			
			int index = this.Index;

			Object tempTable = null;

			if (Manager != null)
			{
				tempTable = Manager.m_listOfTables[prevNode.Index];
				DataMapTableObject toTable = tempTable as DataMapTableObject;
				DataMapTableObject fromTable = Manager.m_listOfTables[index] as DataMapTableObject;
				String swTemp = toTable.SourceTableName;
				toTable.SourceTableName = fromTable.SourceTableName;
				fromTable.SourceTableName = swTemp;
				// tempTable holds the previous entry before it is overwritten, so the two entries
				// swap without being lost.
				Manager.m_listOfTables[prevNode.Index] = Manager.m_listOfTables[index];			
				Manager.m_listOfTables[index] = tempTable;
			
				// Removing the previous node shifts this node to index-1; inserting the previous
				// node at index puts it just after this node.
				parent.Nodes.RemoveAt(prevNode.Index);
				parent.Nodes.Insert(index,prevNode);
				TreeView.SelectedNode = this;
				DataMapColumnObject col = null;
				DisplayData(ref col, ref toTable);
				// Removing and inserting nodes can collapse this node, so it is expanded again if
				// it was expanded before.
				if(expanded && !IsExpanded)
					Toggle();
			
			}
			else
			{
				
				tempTable = ResultDef.m_listOfTables[prevNode.Index];
				DataMapTableObject toTable = tempTable as DataMapTableObject;
				DataMapTableObject fromTable = ResultDef.m_listOfTables[index] as DataMapTableObject;
				String swTemp = toTable.SourceTableName;
				toTable.SourceTableName = fromTable.SourceTableName;
				fromTable.SourceTableName = swTemp;
				ResultDef.m_listOfTables[prevNode.Index] = ResultDef.m_listOfTables[index];			
				ResultDef.m_listOfTables[index] = tempTable;
			
				parent.Nodes.RemoveAt(prevNode.Index);
				parent.Nodes.Insert(index,prevNode);
				TreeView.SelectedNode = this;
				DataMapColumnObject col = null;
				DisplayData(ref col, ref toTable);
				if(expanded && !IsExpanded)
					Toggle();
			
			}
		}
		/// <summary>
		/// Mirror of MoveUp. Here the node itself is removed and inserted at newIndex (index+1):
		/// after the removal the next node sits at index, so this node lands just after it.
		/// </summary>
		public virtual void MoveDown()
		{
			if(this.NextNode == null || this == TreeView.TopNode)
				return;	
			if (Object == null)
				return;
			bool expanded = IsExpanded;
			System.Windows.Forms.TreeNode parent = this.Parent;
			
			System.Windows.Forms.TreeNode nextNode = this.NextNode;
			int index = this.Index;
			int newIndex = this.NextNode.Index;
			Object tempTable = null;

			if (Manager != null)
			{
				tempTable = Manager.m_listOfTables[nextNode.Index];
				DataMapTableObject fromTable = tempTable as DataMapTableObject;
				DataMapTableObject toTable = Manager.m_listOfTables[index] as DataMapTableObject;
				String swTemp = fromTable.SourceTableName;
				fromTable.SourceTableName = toTable.SourceTableName;
				toTable.SourceTableName = swTemp;
				Manager.m_listOfTables[nextNode.Index] = Manager.m_listOfTables[index];			
				Manager.m_listOfTables[index] = tempTable;

				parent.Nodes.RemoveAt(Index);
				parent.Nodes.Insert(newIndex,this);
				TreeView.SelectedNode = this;
				DataMapColumnObject col = null;
				DisplayData(ref col, ref fromTable);

				if(expanded && !IsExpanded)
					Toggle();
			}
			else
			{
				tempTable = ResultDef.m_listOfTables[nextNode.Index];
				DataMapTableObject fromTable = tempTable as DataMapTableObject;
				DataMapTableObject toTable = ResultDef.m_listOfTables[index] as DataMapTableObject;
				String swTemp = fromTable.SourceTableName;
				fromTable.SourceTableName = toTable.SourceTableName;
				toTable.SourceTableName = swTemp;
				ResultDef.m_listOfTables[nextNode.Index] = ResultDef.m_listOfTables[index];			
				ResultDef.m_listOfTables[index] = tempTable;

				parent.Nodes.RemoveAt(Index);
				parent.Nodes.Insert(newIndex,this);
				TreeView.SelectedNode = this;
				DataMapColumnObject col = null;
				DisplayData(ref col, ref fromTable);

				if(expanded && !IsExpanded)
					Toggle();
			}


		}




		/// <summary>
		/// Both short overloads call AddTheNode(name, obj) with null for the values they omit.
		/// </summary>
		public virtual DataTblTreeNode AddTheNode()
		{
			return AddTheNode(null);
		}

		public virtual DataTblTreeNode AddTheNode(UIDataMappingObject obj)
		{
			return AddTheNode(null, obj);
		}

		public virtual DataTblTreeNode AddTheNode(string name, UIDataMappingObject obj)
		{
			DataMapTableObject tblo;
			// A null obj creates a new table. A given name is used unchanged for the first child;
			// otherwise the existing children are renamed RESULTSET0, RESULTSET1 and so on, and
			// the new table gets name plus the old child count. For example, with two children and
			// name "X", the new table is "X2".
			if (obj == null) {
				tblo = new DataMapTableObject();
				if(name != null)
				{
					if(Nodes.Count == 0){
						tblo.TableName=name;
					}
					else
					{
						int counter = 0;
						// Every child must be a DataMapTableObjectTreeNode whose Tag is a
						// TableResultsetDefProperties.
						foreach(DataMapTableObjectTreeNode n in Nodes)
						{
							IBM.Data.Tools.GUI.Designers.TableResultsetDefProperties res = n.Tag as IBM.Data.Tools.GUI.Designers.TableResultsetDefProperties;
							res.Name = "RESULTSET" + counter ;
							n.Text = res.Name;
							n.Tag = res;
							counter ++;
						}
						tblo.TableName = name + Nodes.Count;


					}

				}
				
			}
			else 
				tblo = (DataMapTableObject)obj;

			DataMapTableObjectTreeNode tblNode = new DataMapTableObjectTreeNode(tblo, tblo.TableName, Manager);
			if (tblNode.NodeFont == null)
				tblNode.NodeFont = new System.Drawing.Font(TreeView.Font, FontStyle.Regular);
			int index = Nodes.Add(tblNode);

			// Source names follow position: the only child is "Table", and a third child, at index
			// 2, is "Table2".
			if (Nodes.Count > 1)
			{
				tblo.SourceTableName = "Table"+index;
			}
			else
			{
				tblo.SourceTableName = "Table";
			}

			// The table is inserted at the same index as its node, so the list stays aligned with
			// the tree for MoveUp, MoveDown and RemoveTheNode.
			if (Manager != null)
				Manager.m_listOfTables.Insert(index, tblo);
			else
			{
				if (ResultDef.m_listOfTables == null)
					ResultDef.m_listOfTables = new System.Collections.ArrayList();

				ResultDef.m_listOfTables.Insert(index, tblo);
			}

			// An existing table brings its columns as child nodes. The column AddTheNode skips
			// columns that are already in ListOfColumns, so the list is not doubled.
			if(obj != null )
			{
				foreach( DataMapColumnObject o in tblo.ListOfColumns) 
				{
					tblNode.AddTheNode(o);
				}
			}

			return tblNode;
		}

		public virtual int ChangedImageIndex
		{
			get
			{
				return 0;
			}
		}

		public UIDataMappingObject Object
		{
			get
			{
				return m_object;
			}
			set
			{
				m_object = value;
			}
		}

		public virtual DataTblTreeNodeType NodeType
		{
			get
			{
				return m_nodeType;
			}
			set
			{
				m_nodeType = value;
			}
		}
		/// <summary>
		/// The base version shows the image panel and hides the mapping editors, then sets both
		/// outputs to null.
		/// </summary>
		public virtual void DisplayData(ref DataMapColumnObject col, ref DataMapTableObject tbl)
		{
			if (Manager != null)
			{
				Manager.DataTblMappingGroupBox.Visible = false;
				Manager.ImagePanelLabel.Visible = true;
				Manager.ImagePanel.Visible = true;
				Manager.ibmdB2DataTypeWidget1.Visible = false;
			}
			col = null;
			tbl = null;
		}



		/// <summary>
		/// With original false, the node gets a bold form of its current font; with true, it gets
		/// the regular TreeView font. The method does nothing when NodeFont is null.
		/// </summary>
		public virtual void SetTheNodeFont(bool original)
		{
			if(NodeFont == null)
				return;

			System.Drawing.Font tempFont;

			if(original == false)
				tempFont = new System.Drawing.Font(NodeFont, FontStyle.Bold);
			else
				tempFont = new System.Drawing.Font(TreeView.Font, FontStyle.Regular);

			NodeFont = tempFont;
		}


		/// <summary>
		/// Shows or hides the column editing controls on the Manager; with no Manager it does
		/// nothing.
		/// </summary>
		protected void SetColumnWidgetsVisibility(bool visible)
		{
			if (Manager != null)
			{
				Manager.TargetNameLabel.Visible=visible;
				Manager.LineDivider.Visible = visible;
				Manager.SrcColLabel.Visible = visible;
				Manager.SrcColTextField.Visible = visible;
				Manager.TargetNameLabel.Visible = visible;
				Manager.TargetNameTextField.Visible = visible;
				Manager.ibmdB2DataTypeWidget1.Visible = visible;
				Manager.NullableCheckBox.Visible = visible;
			}
		}

	}

	/// <summary>
	/// Tree node for one table; its children are column nodes.
	/// </summary>
	public class DataMapTableObjectTreeNode : DataTblTreeNode
	{
		public DataMapTableObjectTreeNode(DataMapTableObject tblo, string nodeText, DB2VSTblMappingWidgetManager manager) : base(tblo, nodeText, manager)
		{
			ImageIndex = TABLE_NODE;
			SelectedImageIndex = TABLE_NODE;
			NodeType = DataTblTreeNodeType.TABLE;
		}

		/// <summary>
		/// A column counts as a duplicate only when both Name and SourceName match exactly
		/// (case-sensitive).
		/// </summary>
		public override bool IsColAlreadyInTheList(DataMapColumnObject o)
		{
			DataMapTableObject tbl = Object as DataMapTableObject;
			foreach (DataMapColumnObject col in tbl.ListOfColumns) 
			{
				if (col.Name.Equals(o.Name) && col.SourceName.Equals(o.SourceName)) 
				{
					return true;
				}
			}
			return false;
		}

		public override DataMapTableObject GetTheTableMappingObject()
		{
			return (DataMapTableObject)Object;
		}

		/// <summary>
		/// The owner's ignore flag is true only while the table name and, with a Manager,
		/// TblNameTextField are updated. Unlike UpdateTheTableName, the node Text is left
		/// unchanged. Always returns true.
		/// </summary>
		public override bool UpdateTheName(string name)
		{
			if (Manager != null)
			{
				Manager.m_ignoreSelectedIndexChange = true;
				_tableNameUpdater(name);
				Manager.TblNameTextField.Text=name;							
				Manager.m_ignoreSelectedIndexChange = false;					
			}
			else
			{
				ResultDef.m_ignoreSelectedIndexChange = true;
				_tableNameUpdater(name);

				ResultDef.m_ignoreSelectedIndexChange = false;					
			}


			return true;
		}

		private void _tableNameUpdater(string name)
		{
			DataMapTableObject tbl = (DataMapTableObject)Object;
			tbl.TableName = name;
		}

		public override void UpdateTheTableName(string name)
		{
			_tableNameUpdater(name);
			Text = name;
		}

		public override void UpdateTheSourceTblName(string name)
		{
			DataMapTableObject tbl = (DataMapTableObject)Object;
			tbl.SourceTableName = name;
		}

		/// <summary>
		/// Returns this node's table through tbl and null through col. With a Manager, it replaces
		/// the image panel with the mapping group, hides the column controls and fills the source
		/// and table name fields.
		/// </summary>
		public override void DisplayData(ref DataMapColumnObject col, ref DataMapTableObject tbl)
		{
			col = null;

			tbl = (DataMapTableObject)Object;


			if( Manager != null)
			{

				Manager.ImagePanelLabel.Visible = false;
				Manager.ImagePanel.Visible = false;

				Manager.DataTblMappingGroupBox.Visible = true;
				DataMapTableObject tblObj = (DataMapTableObject)Object;
				SetColumnWidgetsVisibility(false);
				Manager.SourceTableTextField.Text = tblObj.SourceTableName;
				Manager.TblNameTextField.Text = tblObj.TableName;

			}
			else
			{

				DataMapTableObject tblObj = (DataMapTableObject)Object;
				SetColumnWidgetsVisibility(false);
			}
			return;
		}


		/// <summary>
		/// The next sibling, or else the previous one, is selected after the removal. Each later
		/// sibling is renamed for the index it will have: removing node 1 of 4 makes the node at 2
		/// "Table1" and the node at 3 "Table2", and index 0 becomes "Table".
		/// </summary>
		public override void RemoveTheNode()
		{
			System.Windows.Forms.TreeNode selectedNode = NextNode;
			if(selectedNode==null)
				selectedNode = PrevNode;			
			System.Windows.Forms.TreeNode tbl = NextNode;					
			while(tbl != null)
			{
				DataTblTreeNode llTbl = tbl as DataTblTreeNode;
				DataMapTableObject tblObj = (DataMapTableObject)llTbl.Object;
				
				int itx = llTbl.Index-1;
				if(itx > 0)
					tblObj.SourceTableName = "Table"+itx;
				else
					tblObj.SourceTableName = "Table";
				tbl = tbl.NextNode;
			}				
			// The list entry is removed before Remove(), because the node still has its Index at
			// this point.
			if(Manager != null)
				Manager.m_listOfTables.RemoveAt(Index);
			else
				ResultDef.m_listOfTables.RemoveAt(Index);
			Remove();
			if(selectedNode != null)
				selectedNode.TreeView.SelectedNode = selectedNode;
		}

		/// <summary>
		/// The name is ignored; columns are always named by AddTheNode(obj).
		/// </summary>
		public override DataTblTreeNode AddTheNode(string name, UIDataMappingObject obj)
		{
			return AddTheNode(obj);
		}

		/// <summary>
		/// A null obj creates a default column numbered from this table's list. The column is
		/// inserted into ListOfColumns at the same index as its node, unless a given column is
		/// already there. That index must not exceed the list count.
		/// </summary>
		public override DataTblTreeNode AddTheNode(UIDataMappingObject obj)
		{

			DataMapColumnObject col;
			if ( obj == null) 
				col = new DataMapColumnObject(this);
			else 
				col = (DataMapColumnObject)obj;


			col.ParentTable = (DataMapTableObject)Object;

			DataMapTableColumnTreeNode colNode = new DataMapTableColumnTreeNode(col, col.Name, Manager);
			if (colNode.NodeFont == null)
				colNode.NodeFont = new System.Drawing.Font(TreeView.Font, FontStyle.Regular);
			int index = Nodes.Add(colNode);

			if (obj != null) 
			{
				if (IsColAlreadyInTheList(col) == false)
					col.ParentTable.ListOfColumns.Insert(index, col);
			} 
			else 
				col.ParentTable.ListOfColumns.Insert(index, col);
			
			// Links the column to its node for later lookups through UINode and AssignedObject.
			col.UINode = colNode;
			colNode.AssignedObject = col;
			return colNode;
		}


	}

}
