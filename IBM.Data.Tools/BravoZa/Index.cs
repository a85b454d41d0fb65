/*
 * Holds the editable definition of a database index, kept as plain properties: name, owner, target
 * table, key columns, uniqueness, clustering, free-space and z/OS storage settings. Most setters
 * just store what they are given. The key column text in Columns is derived on read from the
 * ColumnsList table by FormatColumnforIndex whenever that table is set. Create, alter and drop
 * requests reject blank SQL and then hand the SQL, with this object, to the IndexObjectProvider
 * reached through the Parent, which must be a DataConn. SetTableIndexProperties copies a subset of
 * another Index's values into this one.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using IBM.Data.Tools.Provider.Common;
using System.Data;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Property;
using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcutl;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// The Guid attribute gives the class a fixed COM identity, so the value must stay unchanged
	/// for any COM client that refers to it.
	/// </summary>
	[Guid("519AB8E9-16A4-4e73-A45F-B8718EFE4D69")]
	public class Index : ColumnsCore, IIndex, IServerCore
	{
		protected string m_tableSpace = null;
		protected string m_indexType = null;
		protected string m_Name;
		protected string m_IndexType;
		protected bool m_isUnique = false;
		private bool m_btsindex = false;
		protected bool m_SystemGenerated = false;
		protected bool m_cluster = false;
		protected bool m_allowRevScan = false;
		private DataTable m_ColumnList = null;
		protected bool m_WhereNotNull = false;
		protected bool m_BuildIndexLater = false;

		protected bool m_Close_Eligible_Data_Sets = false;
		protected bool m_Allow_Copy = false;
		protected bool m_Partitioned = false;
		protected bool m_Erase = false;
		protected bool m_Define = false;

		[XmlElement(DataType = "string")]
		public string TableSpace
		{
			get
			{
				return this.m_tableSpace;
			}
			set
			{
				// Empty or whitespace-only input, such as "  ", is stored as null, so readers see
				// either null or a FormatUserIdentifier result, never blank text.
				if (value == null || value.Trim().Length == 0)
				{
					this.m_tableSpace = null;
				}
				else this.m_tableSpace = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}

		[XmlElement(DataType = "string")]
		public string IndexType
		{
			get
			{
				return this.m_indexType;
			}
			set
			{
				// Same normalization as TableSpace: blank becomes null, anything else goes through
				// FormatUserIdentifier.
				if (value == null || value.Trim().Length == 0)
				{
					this.m_indexType = null;
				}
				else this.m_indexType = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
			}
		}

		private string m_DataType = "";
		[XmlElement(DataType = "string")]
		public string DataType
		{
			get
			{
				return this.m_DataType;
			}
			set
			{
				this.m_DataType = value;
			}
		}

		[XmlElement(DataType = "string")]
		private string m_Column = "";
		public string Column
		{
			get
			{
				return this.m_Column;
			}
			set
			{
				this.m_Column = value;
			}
		}

		private string m_XMLPattern = "";
		[XmlElement(DataType = "string")]
		public string XMLPattern
		{
			get
			{
				return this.m_XMLPattern;
			}
			set
			{
				this.m_XMLPattern = value;
			}
		}

		private string m_Namespace = "";
		[XmlElement(DataType = "string")]
		public string Namespace
		{
			get
			{
				return this.m_Namespace;
			}
			set
			{
				this.m_Namespace = value;
			}
		}

		protected string m_Columns = "";

		protected string m_owner = "";
		public string Owner
		{
			get
			{
				return this.m_owner;
			}
			set
			{
				// Setting Owner also writes the inherited SchemaName, so both hold the same value
				// when assigned through Owner.
				this.m_owner = value;
				this.SchemaName = value;
			}
		}

		public string TableName
		{
			get
			{
				return this.m_TableName;
			}
			set
			{
				this.m_TableName = value;
			}
		}
		protected string m_TableName = "";

		public string TableSchemaName
		{
			get
			{
				return this.m_TableSchemaName;
			}
			set
			{
				this.m_TableSchemaName = value;
			}
		}
		protected string m_TableSchemaName = "";

		protected string m_pageSplit = "";
		public string PageSplit
		{
			get
			{
				return this.m_pageSplit;
			}
			set
			{
				this.m_pageSplit = value;
			}
		}

		private bool m_advanceSupport = true; // advance proeprties is on by default. Some iSeries DB does not support advance properties.
		public bool AdvancedIndex
		{
			get
			{
				return this.m_advanceSupport;
			}
			set
			{
				this.m_advanceSupport = value;
			}
		}
		// iSeries DB does not support cluster setting. 
		private bool m_clusterSupported = true; 

		public bool ClusterSupported
		{
			get
			{
				return this.m_clusterSupported;
			}
			set
			{
				this.m_clusterSupported = value;
			}
		}
		// iSeries DB does not support PCT FREE, MIN PCT Free, and Level 2 PCT Free. 
		private bool m_pctFreeSupport = true;

		public bool PctFreeSupported
		{
			get
			{
				return this.m_pctFreeSupport;
			}
			set
			{
				this.m_pctFreeSupport = value;
			}
		}

		public bool BTSIndex
		{
			get
			{
				return this.m_btsindex;
			}
			set
			{
				this.m_btsindex = value;
			}
		}

		private string m_opt = "";
		public string Operator
		{
			get
			{
				return this.m_opt;
			}
			set
			{
				this.m_opt = value;
			}
		}

		private string m_ExtentSpace = "";
		public string ExtentSpace
		{
			get
			{
				return this.m_ExtentSpace;
			}
			set
			{
				this.m_ExtentSpace = value;
			}
		}

		public bool SystemGenerated
		{
			get
			{
				return this.m_SystemGenerated;
			}
			set
			{
				this.m_SystemGenerated = value;
			}
		}

		protected string m_pcTfree = "";
		public string PCTFREE
		{
			get
			{
				return this.m_pcTfree;
			}
			set
			{
				this.m_pcTfree = value;
			}
		}

		protected string m_minPcTreeUsed = "";
		public string MINPCTREE
		{
			get
			{
				return this.m_minPcTreeUsed;
			}
			set
			{
				this.m_minPcTreeUsed = value;
			}
		}

		protected string m_PcTreeLevel2 = "";
		public string LEVEL2PCTREE
		{
			get
			{
				return this.m_PcTreeLevel2;
			}
			set
			{
				this.m_PcTreeLevel2 = value;
			}
		}

		public bool Cluster
		{
			get
			{
				return this.m_cluster;
			}
			set
			{
				this.m_cluster = value;
			}
		}

		public bool AllowReverseScan
		{
			get
			{
				return this.m_allowRevScan;
			}
			set
			{
				this.m_allowRevScan = value;
			}
		}

		public bool IsUnique
		{
			get
			{
				return this.m_isUnique;
			}
			set
			{
				this.m_isUnique = value;
			}
		}

		/// <summary>
		/// Browsable(false) keeps the raw column table out of property-grid views; its content
		/// reaches users as text through Columns.
		/// </summary>
		[Browsable(false)]
		public DataTable ColumnsList
		{
			get
			{
				return m_ColumnList;
			}
			set
			{
				if (value == null)
				{
					this.m_ColumnList = null;
				}
				else
				{
					this.m_ColumnList = value;
				}
			}
		}

		/// <summary>
		/// Builds the key list as NAME(ORDER) pairs joined by commas. Item 0 of each row is the
		/// column name and item 2 the sort order; item 1 is not used, and each row needs at least
		/// three items. For rows (ID, x, ASC) and (NAME, x, DESC) the loop yields
		/// "ID(ASC),NAME(DESC)," and the trim step gives "ID(ASC),NAME(DESC)". A null table gives
		/// "", and so does a table with no rows.
		/// </summary>
		public string FormatColumnforIndex(DataTable columnList)
		{
			if (columnList == null)
			{
				return "";
			}
			string formattedColumns = "";
			for (int i = 0; i < columnList.Rows.Count; i++)
			{
				object[] obj = columnList.Rows[i].ItemArray;
				string sName = obj[0].ToString();
				string sOrder = obj[2].ToString();
				formattedColumns += sName + "(" + sOrder + "),";
			}


			// Every row appends at least "(),", so the string is non-empty exactly when there was
			// a row, and its last character is then the comma to drop.
			if (formattedColumns.Trim().Length > 0)
			{
				// remove trailing , character
				formattedColumns = formattedColumns.Substring(0, formattedColumns.Length - 1);
			}

			return formattedColumns;
		}


		public string Columns
		{
			get
			{
				// When ColumnsList is set, every read rebuilds the text from the table and
				// overwrites m_Columns, so a value assigned through the setter survives only while
				// ColumnsList is null.
				if (ColumnsList != null)
				{
					m_Columns = FormatColumnforIndex(ColumnsList);
				}
				return m_Columns;
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null.
				if (value == null || value == "")
				{
					this.m_Columns = "";
				}
				else
				{
					this.m_Columns = value;
				}
			}
		}

		public bool WhereNotNull
		{
			get
			{
				return this.m_WhereNotNull;
			}
			set
			{
				this.m_WhereNotNull = value;
			}
		}

		public bool BuildIndexLater
		{
			get
			{
				return this.m_BuildIndexLater;
			}
			set
			{
				this.m_BuildIndexLater = value;
			}
		}

		protected string m_BufferPool = "";
		public string BufferPool
		{
			get
			{
				return this.m_BufferPool;
			}
			set
			{
				this.m_BufferPool = value;
			}
		}

		/// <summary>
		/// Defaults to "248"; like the other storage options it is kept as text and not validated
		/// here.
		/// </summary>
		protected string m_Max_Data_Set_Size = "248";
		public string MaxDatasetSize
		{
			get
			{
				return this.m_Max_Data_Set_Size;

			}
			set
			{
				this.m_Max_Data_Set_Size = value;
			}
		}

		public bool CloseEligibleDataset
		{
			get
			{
				return this.m_Close_Eligible_Data_Sets;
			}
			set
			{
				this.m_Close_Eligible_Data_Sets = value;
			}
		}

		public bool AllowCopy
		{
			get
			{
				return this.m_Allow_Copy;
			}
			set
			{
				this.m_Allow_Copy = value;
			}
		}

		public bool Partitioned
		{
			get
			{
				return this.m_Partitioned;
			}
			set
			{
				this.m_Partitioned = value;
			}
		}

		protected string m_Dataset_Managed = "";
		public string DatasetManagedBy
		{
			get
			{
				return this.m_Dataset_Managed;
			}
			set
			{
				this.m_Dataset_Managed = value;
			}
		}
		protected string m_VSAM_Catalog_Name = "";
		public string VSAMCatalogName
		{
			get
			{
				return this.m_VSAM_Catalog_Name;
			}
			set
			{
				this.m_VSAM_Catalog_Name = value;
			}
		}

		protected string m_Storage_Group_Name = "";
		public string StorageGroupName
		{
			get
			{
				return this.m_Storage_Group_Name;
			}
			set
			{
				this.m_Storage_Group_Name = value;
			}
		}
		protected string m_PRIQTY = "";
		public string PRIQTY
		{
			get
			{
				return this.m_PRIQTY;
			}
			set
			{
				this.m_PRIQTY = value;
			}
		}

		protected string m_SECQTY = "";
		public string SECQTY
		{
			get
			{
				return this.m_SECQTY;
			}
			set
			{
				this.m_SECQTY = value;
			}
		}

		public bool EraseOnDropIndex
		{
			get
			{
				return this.m_Erase;
			}
			set
			{
				this.m_Erase = value;
			}
		}

		public bool Define
		{
			get
			{
				return this.m_Define;
			}
			set
			{
				this.m_Define = value;
			}
		}

		protected string m_Free_Page = "";
		public string FreePage
		{
			get
			{
				return this.m_Free_Page;
			}
			set
			{
				this.m_Free_Page = value;
			}
		}

		protected string m_GBPCACHE = "";
		public string GBPCACHE
		{
			get
			{
				return this.m_GBPCACHE;
			}
			set
			{
				this.m_GBPCACHE = value;
			}
		}



		// use to extract useful information from the input property value.
		public void SetTableIndexProperties(Index obj)
		{
			// Any exception, including the NullReferenceException raised when obj is null, is
			// swallowed. Values copied before the failing line stay in place and later ones are
			// skipped. ColumnsList is copied before Columns; reading obj.Columns rebuilds it from
			// obj's table when one is set, and this object's getter does the same from the copied
			// table. The table reference is shared, so both objects see the same rows.
			try
			{

				this.Name = obj.Name;
				// Goes through the Owner setter, so SchemaName is also set to obj.Owner.
				this.Owner = obj.Owner;
				this.PageSplit = obj.PageSplit;
				this.PCTFREE = obj.PCTFREE;
				this.MINPCTREE = obj.MINPCTREE;
				this.LEVEL2PCTREE = obj.LEVEL2PCTREE;
				this.ColumnsList = obj.ColumnsList;
				this.Columns = obj.Columns;
				this.IsUnique = obj.IsUnique;
				this.IndexType = obj.IndexType;
				this.TableName = obj.TableName;
				this.TableSchemaName = obj.TableSchemaName;
				this.IsUnique = obj.IsUnique;

				this.Cluster = obj.Cluster;
				this.Comment = obj.Comment;
				this.PageSplit = obj.PageSplit;

				this.SystemGenerated = obj.SystemGenerated;
			}
			catch (Exception)
			{
			}
		}

		public override int ExecuteCreateObject(String sql)
		{
			// Blank SQL returns -1 without reaching the provider, while a null string throws here.
			// Otherwise the provider's result is passed through unchanged. Parent must be a
			// DataConn or the cast throws InvalidCastException.
			if (sql.Trim().Length == 0)
			{
				return -1;
			}
			return ((DataConn)this.Parent).VsConnInst.IndexObjectProvider.ExecuteCreateObject(this, sql);
		}

		public override int ExecuteAlterObject(IServerCore newDbObject, String sql)
		{
			// Returns -1 for blank SQL or a missing new object before any cast. The new object
			// must implement IIndex or the cast throws.
			if (sql.Trim().Length == 0 || newDbObject == null)
			{
				return -1;
			}
			return ((DataConn)this.Parent).VsConnInst.IndexObjectProvider.ExecuteAlterObject(this, (IIndex)newDbObject, sql);
		}

		public override int ExecuteDropObject(String sql)
		{
			// Same -1 guard on blank SQL as creation, before delegating the drop.
			if (sql.Trim().Length == 0)
			{
				return -1;
			}
			return ((DataConn)this.Parent).VsConnInst.IndexObjectProvider.ExecuteDropObject(this, sql);
		}

		public override UIPropertyClass GetUIColumnPropertyInst()
		{
			// Returns whatever instance the provider currently holds and creates nothing;
			// CreateUIParamPropertyInst is the method that asks the provider to build one first.
			return ((DataConn)this.Parent).VsConnInst.IndexObjectProvider.UIParamPropertiesInst;
		}

		public virtual UIPropertyClass CreateUIParamPropertyInst()
		{
			// instance of the DbParamProperties
			((DataConn)this.Parent).VsConnInst.IndexObjectProvider.CreateUIParamPropertyInst();
			// Read only after the create call, so the caller receives the provider's property
			// instance as it stands after creation.
			return ((DataConn)this.Parent).VsConnInst.IndexObjectProvider.UIParamPropertiesInst;
		}
	}
}
