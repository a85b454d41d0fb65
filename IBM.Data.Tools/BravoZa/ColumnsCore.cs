/*
 * Holds the column, trigger and index collections of a database object, along with its create and
 * alter SQL text. Catalog XML comes in through two methods. SetIndexesXml turns INDEX rows into
 * Index objects, each with a column grid. SetTriggersXML rebuilds the trigger list from
 * TRIGGERS/TRIGGER nodes. Clone deep-copies the column and trigger lists through the two static
 * clone helpers, so AreIndexDirty and AreTriggeresDirty can later compare an edited copy with the
 * original. After an alter has run, CleanUpTriggersListAfterAlter removes dropped triggers and
 * resets the rest to the unchanged state.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;
using System.Collections.Generic;
using System.Xml;

namespace IBM.Data.Tools.BravoZa
{
	public class ColumnsCore : ServerCore
	{
		/// <summary>
		/// Columns in the list's key order; values are normally Core objects, but ColumnsListClone
		/// also copies plain string values and GetString skips anything that is not a Core.
		/// </summary>
		protected SortedList m_listOfColumns;

		private List<ITrigger> m_listOfTriggers;
		public List<ITrigger> ListOfTriggers { get => m_listOfTriggers; set => m_listOfTriggers = value; }

		private List<IIndex> m_listOfIndexes;
		public List<IIndex> ListOfIndexes { get => m_listOfIndexes; set => m_listOfIndexes = value; }

		/// <summary>
		/// Generated SQL text exposed through CreateSQLStatement and AlterSQLStatement; nothing in
		/// this class fills it.
		/// </summary>
		protected string m_createSQL;
		protected string m_alterSQL;

        /// <summary>
        /// Custom Code for Indexes
        /// </summary>
        public void SetIndexesXml(string xml)
        {
			try
			{
				// Deduplicates by index name within this call only: the first INDEX row seen for a
				// name wins, and later rows with the same name are built but not added.
				SortedList indexesList = new SortedList();
				if (xml == null || xml.Trim().Length == 0) return;
				Core parent = Parent;
				XmlDocument document = new XmlDocument();
				document.LoadXml(xml);
				XmlNode dataset = document.SelectSingleNode("NewDataSet");
				// Each INDEX element is one catalog row, so an index over several columns appears
				// as several rows sharing the same INDNAME.
				XmlNodeList nodes = document.SelectNodes("//INDEX");
				if (nodes == null || nodes.Count == 0) return;
				IEnumerator enumerator = nodes.GetEnumerator();
				Index iobj = null;
				while (enumerator.MoveNext())
				{
					XmlNode node = enumerator.Current as XmlNode;
				    if (node != null)
					{
						iobj = new Index();
						// Starts as unchanged, so AreIndexDirty does not count a freshly loaded
						// index as a change.
						iobj.ActionFlag = ACTION_FLAG.NONE.ToString();

						// Get the Name attribute
						if (node.SelectSingleNode("INDNAME") != null)
							iobj.Name = node.SelectSingleNode("INDNAME").InnerXml;
						
						// Get the Schema name
						if (node.SelectSingleNode("INDSCHEMA") != null)
						{
							iobj.Owner = node.SelectSingleNode("INDSCHEMA").InnerXml;
							iobj.SchemaName = iobj.Owner;
						}

						// PCTFREE
						if (node.SelectSingleNode("PCTFREE") != null)
						{
							iobj.PCTFREE = node.SelectSingleNode("PCTFREE").InnerXml;
						}
						// MINPCTUSED
						if (node.SelectSingleNode("MINPCTUSED") != null)
						{
							iobj.MINPCTREE = node.SelectSingleNode("MINPCTUSED").InnerXml;
						}
						// System or user generated
						if(node.SelectSingleNode("USER_DEFINED") != null)
						{
							if(node.SelectSingleNode("USER_DEFINED").InnerXml == "1") // user defined
							{
								iobj.SystemGenerated = false;
							}
							else // system generated
							{
								iobj.SystemGenerated = true;
							}
						}
						// REVERSE_SCANS
						string revScans = "";
						if(node.SelectSingleNode("REVERSE_SCANS") != null)
						{
							revScans = node.SelectSingleNode("REVERSE_SCANS").InnerXml;
						}

						// Only Y or N change AllowReverseScan; a missing or other value leaves the
						// Index default.
						if(revScans.Trim().ToUpperInvariant() == "N")
						{
							iobj.AllowReverseScan = false;
						}

						if(revScans.Trim().ToUpperInvariant() == "Y")
						{
							iobj.AllowReverseScan = true;
						}

						//PATTERN
						string indexType = "";
						if(node.SelectSingleNode("PATTERN") != null)
						{
							iobj.XMLPattern = node.SelectSingleNode("PATTERN").InnerXml;
						}
						
						// DATATYPE
						if(node.SelectSingleNode("DATATYPE") != null)
						{
							iobj.DataType = node.SelectSingleNode("DATATYPE").InnerXml;
						}

						// INDEXTYPE
						if(node.SelectSingleNode("INDEXTYPE") != null)
						{
							indexType = node.SelectSingleNode("INDEXTYPE").InnerXml;
						}

						// Type code mapping: a missing code or REG gives a non-clustered
						// relational index, CLUS a clustered relational index and XVIL an XML
						// index; any other code leaves IndexType unset.
						if (node.SelectSingleNode("INDEXTYPE") == null)
						{
							indexType="Relational Index";
							iobj.IndexType = indexType;
							iobj.Cluster = false; // set to default false
						}

						if(indexType.Trim().ToUpperInvariant() == "REG")
						{
							indexType="Relational Index";
							iobj.IndexType = indexType;
							iobj.Cluster = false; // set to default false
						}

						if(indexType.Trim().ToUpperInvariant() == "XVIL")
						{
							indexType="XML Index";
							iobj.IndexType = indexType;
						}					   
						
						if(indexType.Trim().ToUpperInvariant() == "CLUS")
						{
							indexType="Relational Index";
							iobj.IndexType = indexType;
							iobj.Cluster = true;

						}

						// Runs after the type mapping, so an explicit CLUSTERING value overrides
						// the cluster flag set from CLUS or REG.
						if(node.SelectSingleNode("CLUSTERING") != null)
						{
							if(node.SelectSingleNode("CLUSTERING").InnerXml.ToUpperInvariant()=="Y")
							{
								iobj.Cluster = true;
							}
							else
							{
								iobj.Cluster = false;
							}
						}
    
                        // UNIQUERULE
                        string uniqueRule = "";
						if (node.SelectSingleNode("UNIQUERULE") != null)
						{
							uniqueRule = node.SelectSingleNode("UNIQUERULE").InnerXml;
						}
						// U and P both mean unique; P also forces SystemGenerated to true,
						// overriding whatever USER_DEFINED set above.
						if (uniqueRule.Trim().ToUpperInvariant() == "U")
						{
							iobj.IsUnique = true;
						}
						else
						{
							iobj.IsUnique = false;
						}

						if (uniqueRule.Trim().ToUpperInvariant() == "P")
						{
							iobj.IsUnique = true;
							iobj.SystemGenerated = true; // For any index with pk is always system gen
						}


						if (node.SelectSingleNode("REMARKS") != null)
						{
							iobj.Comment = node.SelectSingleNode("REMARKS").InnerXml;
						}

						//Column Names
						XmlNode indNameNode = node.SelectSingleNode("INDNAME");
						// Collects every INDEX row with the same name to fill the column grid;
						// XPathLiteral quotes the name so that apostrophes or double quotes in it
						// keep the expression valid.
						nodes = indNameNode == null ? null : document.SelectNodes("//INDEX[INDNAME=" + XPathLiteral(indNameNode.InnerText) + "]");
						// Reuses the outer nodes variable, but the outer loop keeps the enumerator
						// it already took. A name with no match skips this row and moves on to the
						// next one.
						if (nodes == null || nodes.Count == 0) {
							continue;
						}
						IEnumerator enm = nodes.GetEnumerator();
						// One grid row per matching INDEX row: the formatted column name, the type
						// name and a localized ascending or descending label; order codes other
						// than A or D leave the order cell empty.
						DataTable dt = new DataTable();
						dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_NAME"),typeof(string));
						dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_DATATYPE"),typeof(string));
						dt.Columns.Add(CNLS.loadString("COL_SEL_WGT_ORDER"),typeof(string));
						iobj.ColumnsList = dt;

						while (enm.MoveNext())
						{
							Object[] newrow = new Object[3];
							XmlNode colnode = enm.Current as XmlNode;
							if (colnode != null)
							{
								if (colnode.SelectSingleNode("COLNAME") != null)
									newrow[0] = SQLIdentifierFormatter.FormatModelIdentifier(colnode.SelectSingleNode("COLNAME").InnerXml);
								string colOrder = "";
								if (colnode.SelectSingleNode("COLORDER") != null)
								{
									colOrder = colnode.SelectSingleNode("COLORDER").InnerXml;
								}
								if(colOrder.Trim().ToUpperInvariant()== "A")
								{
									newrow[2] = CNLS.loadString("COL_SEL_WGT_ASC");
								}
								if(colOrder.Trim().ToUpperInvariant()== "D")
								{
									newrow[2] = CNLS.loadString("COL_SEL_WGT_DESC");
								}
								if (colnode.SelectSingleNode("TYPENAME") != null)
									newrow[1] = colnode.SelectSingleNode("TYPENAME").InnerXml;
								dt.Rows.Add(newrow);
							}
						}

						// The index list is created on first use and otherwise appended to rather
						// than cleared, so repeated calls add to earlier results.
						if (ListOfIndexes == null)
						{
							this.m_listOfIndexes = new List<IIndex>();
							ListOfIndexes.Add(iobj);
							indexesList.Add(iobj.Name, iobj);
						}
						else if (!indexesList.ContainsKey(iobj.Name))
						{
							ListOfIndexes.Add(iobj);
							indexesList.Add(iobj.Name, iobj);
						}
					}
				}
			}
			catch (Exception ex)
			{
			   // Any parse or lookup failure is shown to the user as its message, and indexes
			   // added before the failure stay in the list.
			   MessageBox.Show(ex.Message);
			}
			return;
		}

		/// <summary>
		/// Builds an XPath string literal: single quotes when the value has no apostrophe, double
		/// quotes when it has no double quote, otherwise a concat of pieces. Example: a'b"c becomes
		/// concat('a', "'", 'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			if (value.IndexOf('\'') < 0) return "'" + value + "'";
			if (value.IndexOf('"') < 0) return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "', \"'\", '") + "')";
		}

		/// <summary>
		/// Custom Code for Triggers
		/// </summary>
		public void SetTriggersXML(string xml, DataConn dc, Core.DesignerOpenMode mode)
		{
			try
			{
				if (xml == null || xml.Trim().Length == 0) return;
				// The old triggers are cleared before the feature check, so opening in
				// INSERT_TABLE mode on a provider without before-trigger support leaves the list
				// empty. A blank xml returns earlier and leaves the list untouched.
				this.ListOfTriggers.Clear();
				if (mode.Equals(Core.DesignerOpenMode.INSERT_TABLE) && dc != null && dc.VsConnInst != null && !dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.FEATURE_BEFORE_TRIGGERS))
				{
					return;
				}
				XmlDocument document = new XmlDocument();
				document.LoadXml(xml);
				XmlNodeList nodes = document.SelectNodes("TRIGGERS/TRIGGER");
				IEnumerator enumerator = nodes.GetEnumerator();
				Trigger trigger;
				while (enumerator.MoveNext())
				{
					XmlNode node = enumerator.Current as XmlNode;
					if (node != null)
					{
						trigger = new Trigger();
						trigger.SetXML(node, mode);

						// associate name shema name set at the time trigger is created
						// on the existing trigger name and schemaname wont be set because
						// of limitation ib xml generation.
						if (Name != null && Name.Trim().Length != 0) {
							trigger.ParentName = Name;
						}
						if (SchemaName != null && SchemaName.Trim().Length != 0) {
							trigger.ParentSchemaName = SchemaName;
						}

						this.ListOfTriggers.Add(trigger);
					}
				}
			}
			catch (Exception e)
			{
				// Errors are only traced; triggers added before the failure remain in the list.
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UPGRADEWIZARD).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(0xe4, 1, e.StackTrace);
			}
		}
 
		/// <summary>
		/// Appends additional tags for triggers
		/// </summary>
		public void GetTriggersXML(XmlDocument xdoc, XmlNode tableNode)
		{
			try 
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DQP).TraceInfo);
				if (this.ListOfTriggers == null || this.ListOfTriggers.Count == 0) return;
			}
			catch(Exception exp)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DQP).TraceError, "Error in GetXML for Table - Triggers");
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DQP).TraceError, exp.Message);
				VsaiDB2Trace.FncData(0xe5, 1, "Error in GetXML for Table - Triggers " + exp.Message);
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DQP).TraceInfo);
		}
		// Raising the max name length in LUW to 128 could affect stored procedures and UDF that have been created before with
		// maximum length of 18 for LUW
		public static int MAX_PROC_NAME_LENGTH = 128;
		public static int MAX_NAME_LENGTH  = 18;
		public static int MAX_AS400_NAME_LENGTH  = 10;

		/// <summary>
		/// Both constructors start with empty column and trigger lists; ListOfIndexes stays null
		/// until SetIndexesXml or its setter fills it.
		/// </summary>
		public ColumnsCore(): base()
		{
			this.m_listOfColumns = new SortedList();
			this.m_listOfTriggers = new List<ITrigger>();
		}

		public ColumnsCore(Core parent): base(parent)
		{
			this.m_listOfColumns = new SortedList();
			this.m_listOfTriggers = new List<ITrigger>();
		}

		[XmlElement (DataType="bool")]
		public bool AS400Platform
		{
			get
			{
				// True only when the parent is a DataConnection whose XML node has a
				// DBPLATFORMNAME attribute equal, case-sensitively, to the AS400 enum name; every
				// other case gives false.
				DataConnection par = Parent as DataConnection;
				if (par == null || par.DataConnectionXMLNode == null) return false;
				string dbName =  IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetXmlAttribute (par.DataConnectionXMLNode,".","DBPLATFORMNAME");
				if (dbName == null) return false;
				return DbPlatformName.AS400.ToString().Equals(dbName);
			}
		}

		[XmlElement (DataType="bool")]
		public bool OS390Platform
		{
			get
			{
				// Same lookup as AS400Platform, compared with the OS390 name.
				DataConnection par = Parent as DataConnection;
				if (par == null || par.DataConnectionXMLNode == null) return false;
				string dbName =  IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetXmlAttribute (par.DataConnectionXMLNode,".","DBPLATFORMNAME");
				if (dbName == null) return false;
				return DbPlatformName.OS390.ToString().Equals(dbName);
			}
		}

		[XmlElement (DataType="string")]
		public virtual string CreateSQLStatement
		{
			get
			{
				return this.m_createSQL;
			}
			set
			{
				this.m_createSQL = value;
			}
		}

		[XmlElement(DataType = "string")]
		public virtual string AlterSQLStatement
		{
			get
			{
				return this.m_alterSQL;
			}
			set
			{
				this.m_alterSQL = value;
			}
		}

		public virtual SortedList ListOfColumns 
		{
			get
			{
				return this.m_listOfColumns;
			}
			set
			{
				this.m_listOfColumns = value;
				if (m_listOfColumns != null)
				{
					int tempcount = m_listOfColumns.Count;
				}
			}
		}

        /// <summary>
        /// Fills clonedTriggersList with Clone copies of each element, in the same order. Each
        /// element is cast to Trigger; on any exception the error is traced and the list keeps only
        /// the copies made before it.
        /// </summary>
        public static void TriggersListClone(List<ITrigger> orgTriggersList, out List<ITrigger> clonedTriggersList)
        {
			List<ITrigger> params2 = new List<ITrigger>();
			try 
			{
				for (int i = 0; i < orgTriggersList.Count; i++)
				{
					Trigger trigger = orgTriggersList[i] as Trigger;
					Trigger item = (Trigger) trigger.Clone();
					params2.Add(item);
				}
			} 
			catch (Exception e) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UPGRADEWIZARD).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(0x177, 1, e.StackTrace);
			}
			clonedTriggersList = params2;
		}
		
		/// <summary>
		/// Keys are reused as they are, Core values are cloned, and any other value is cast to
		/// string and shared. A failure is traced, and the result keeps the entries copied so far.
		/// </summary>
		public static void ColumnsListClone(SortedList orgColumnsList, out SortedList clonedColumnsList)
		{
			SortedList params2 = new SortedList();
			try 
			{
				IEnumerator e = orgColumnsList.Keys.GetEnumerator();
				while (e.MoveNext()) 
				{
					Core coreObj = orgColumnsList[e.Current] as Core;
					if (coreObj != null) 
					{
						Core core = coreObj.Clone();
						params2.Add(e.Current, core);
					} 
					else 
					{
						string columnName = (string) orgColumnsList[e.Current];
						params2.Add(e.Current, columnName);
					}
				}
			} 
			catch (Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UPGRADEWIZARD).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(0x176, 1, exc.StackTrace);
			}
			clonedColumnsList = params2;
		}

		public void CleanUpTriggersListAfterAlter()
		{
			VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROJECTS).TraceInfo);
			IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncEntry ( 0x17a ) ;
			try
			{
				List<ITrigger> tempTriggerList = this.ListOfTriggers;
				// After a removal, i and cnt both step back so the element that shifted into slot
				// i is examined next. Example: for [DROP, CREATE], the first entry is removed, i
				// returns to 0 and cnt to 1, and the CREATE trigger is then reset.
				for (int cnt = tempTriggerList.Count, i = 0; i < cnt; i++)
				{
					Trigger trigger = (Trigger)tempTriggerList[i];
					if (trigger.ActionFlag == ServerCore.ACTION_FLAG.DROP.ToString())
					{
						tempTriggerList.Remove(trigger);
						i--;
						cnt--;
					}
					else if (trigger.ActionFlag.Equals(ServerCore.ACTION_FLAG.CREATE.ToString()) || trigger.ActionFlag.Equals(ServerCore.ACTION_FLAG.REORDER.ToString()))
					{
						trigger.ActionFlag = ServerCore.ACTION_FLAG.NONE.ToString();
						if (trigger.TriggerCode != null && trigger.TriggerCode.Trim().Length != 0) {
							trigger.TriggerText = trigger.TriggerCode;
						}
					}
				}
			}
			catch (Exception exp)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROJECTS).TraceError, exp.StackTrace);
				IBM.Data.Tools.Utilities.Common.VsaiDB2Trace.FncData ( 0x17a, 1, exp.StackTrace ) ;
			}
			VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROJECTS).TraceInfo);
		}

        public bool AreIndexDirty(Core orig, DataConn dc)
		{
            bool isDirty = false;
			try 
			{	
				ColumnsCore columnsCore = orig as ColumnsCore;
				// When the original has indexes, the result is dirty if any current index has a
				// flag other than NONE (compared case-insensitively). Otherwise any current index
				// at all counts as a change. Every element must be an Index; a failure, such as a
				// null current list, is traced and reported as not dirty.
				if(columnsCore != null && columnsCore.ListOfIndexes != null)
				{
					foreach (Index index in ListOfIndexes)
					{
                        if (index.ActionFlag.ToUpperInvariant() != ACTION_FLAG.NONE.ToString().ToUpperInvariant())
                        {
                            return true;
                        }
					}
				}
				else
				{
					if(this.ListOfIndexes.Count>0)
                        return true;
				}
			}
			catch (Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.MODEL).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(0x179, 1, exc.StackTrace);
			}
            return isDirty;
		}

		public bool AreTriggeresDirty(Core orig, DataConn dc)
		{
			bool isDirty = false;
			
			// Without an original, a connection or a trigger provider, the answer is false.
			if(orig==null || dc == null || dc.VsConnInst == null || dc.VsConnInst.TriggerObjectProvider == null) return isDirty;

			try 
			{
				ColumnsCore columnsCore = orig as ColumnsCore;
				string stmt = null;
				if(columnsCore!=null)
				{
					// A count difference is enough. Otherwise the provider's alter statement
					// between the original and current lists decides, and a non-blank statement
					// means dirty. An original that is not a ColumnsCore gives false.
					if (columnsCore.ListOfTriggers.Count != this.ListOfTriggers.Count)
					{
						return true;
					}
					stmt = dc.VsConnInst.TriggerObjectProvider.GenerateAlterStatement(columnsCore.ListOfTriggers, this.ListOfTriggers);
				}
				if (stmt != null && stmt.Trim().Length != 0) 
				{
					isDirty = true;
				}
			}
			catch (Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UPGRADEWIZARD).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(0x178, 1, exc.StackTrace);
			}
			return isDirty;
		}

		public override Core Clone()
		{
			// Replaces the column and trigger lists with copies so edits on the clone do not reach
			// this object's lists; the out arguments overwrite the empty lists assigned just
			// before.
			ColumnsCore core = base.Clone() as ColumnsCore;
			core.m_listOfColumns= new SortedList();
			ColumnsListClone(this.m_listOfColumns, out core.m_listOfColumns);
			core.m_listOfTriggers = new List<ITrigger>();
			TriggersListClone(this.m_listOfTriggers, out core.m_listOfTriggers);
			return core;
		}

		public string GetString()
		{
			// Joins the Name of each Core value in key order with ", " and trims the final
			// separator, so columns A and B give "A, B". Non-Core values are skipped, and an empty
			// or null list gives an empty string.
			string listOfCols = "";
			try 
			{
				if (m_listOfColumns == null) return listOfCols;
				IEnumerator keysEnumerator = m_listOfColumns.Keys.GetEnumerator();
				string colName;
				Core col;
				while(keysEnumerator.MoveNext())
				{
					colName = "";
					col = m_listOfColumns[keysEnumerator.Current] as Core;
					if (col != null)
					{
						colName = col.Name;
						listOfCols += (colName + ", ");
					}
				}
				if (listOfCols != null && listOfCols.Length != 0)
				{
					listOfCols = listOfCols.Substring(0, (listOfCols.Length - 2));
				}
			} 
			catch (Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.UPGRADEWIZARD).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(0x175, 1, exc.StackTrace);
			}
			return listOfCols;
		}

	}
}
