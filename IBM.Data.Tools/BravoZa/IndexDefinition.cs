/*
 * Models one table index for the designer: its schema and table names, its key columns with their
 * sort order, and storage, partitioning and flag settings held in plain fields behind properties.
 * The key columns live in a DataTable whose rows BuildColumnList turns into the text that
 * ColumnList returns, so the table, when present, always wins over a stored list. Create, Alter
 * and Drop each reject blank statement text with -1. Otherwise they hand this object and the text
 * to the IndexObjectProvider of the connection reached through Parent, which must be a DataConn.
 * CopyFrom moves the listed settings from one instance to another.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using IBM.Data.Tools.Core;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

using IBM.Data.Tools.Extension;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// @NODOC
	/// Class that represents a IBM Index Object.
	/// Inherits from <see cref="TableObject">TableObject</see> and implements <see cref="IIndex">IIndex</see>
	/// </summary>
    [Guid("519AB8E9-16A4-4e73-A45F-B8718EFE4D69")]
    public class IndexDefinition : TableObject, IIndex
	{
		/// <summary>
		/// @NODOC
		/// Tracks the Schema Name of the index
		/// </summary>
		protected string SchemaValue;
		/// <summary>
		/// @NODOC
		/// Tracks the Table or View name on which index is created.
		/// </summary>
		protected string TableValue;
		protected string CreatorValue;
		protected string OwnerValue;
		protected bool EnabledValue;
		protected bool ClusteredValue;
		protected bool PartitionedValue;
		protected bool SystemValue;
		/// <summary>
		/// @NODOC
		/// Holds the key columns with their ordering
		/// </summary>
		private System.Data.DataTable m_columns;
		protected bool PrimaryValue;
		protected bool RequiredValue;
		protected bool ReverseValue;
		protected bool RemoteValue;
		protected bool HiddenValue;
		protected bool LockedValue;
		protected bool IncludedValue;

		private string m_description = "";
		[XmlElement(DataType="string")]
		private string m_qualifier = "";
		private string m_alias = "";
		private string m_path = "";
		/// <summary>
		/// @NODOC
		/// Holds the list of column names and the ordering 
		/// </summary>
		protected string ColumnListValue = "";
		protected string DefinitionValue = "";
		protected string StorageValue = "";
		protected string MethodValue = "";
		protected string OrderValue = "";
		/// <summary>
		/// Starts true, like m_isUnique and m_includeNulls, so a fresh index is ascending, unique
		/// and includes nulls until a caller sets otherwise.
		/// </summary>
		private bool m_isAscending = true;
		/// <summary>
		/// @NODOC
		/// Is index unique, default value is true.
		/// </summary>
		private bool m_isUnique = true;
		private bool m_includeNulls = true;
		protected string TablespaceValue = "";
		protected string PartitioningValue = "";
		protected string GroupValue = "";
		protected string PrefixValue = "";
		protected string PoolValue = "248";
		protected string FilterValue = "";
		protected string ClauseValue = "";
		protected string OptionsValue = "";
		protected string HintValue = "";
		protected string ExtraValue = "";
		protected string ConditionValue = "";
		protected string TitleValue = "";

		/// <summary>
		/// @NODOC
		/// Gets the value of the data object for the schema name
		/// </summary>
		public string Schema
		{
			set{
				// Null, empty and whitespace-only names all become null, so a blank schema is held
				// as absent. Any other text is stored as SqlPatternBuilder.c returns it, not as
				// given.
				if (null == value)					
					SchemaValue = null;
				else if(value.Trim().Length == 0)
					SchemaValue = null;
				else
				{			
					SchemaValue = SqlPatternBuilder.c(value);
				}
				}
			get{return SchemaValue;}
		}

		/// <summary>
		/// @NODOC
		/// Gets the value of the data object for the table name
		/// </summary>
		public string Table
		{
			set{
				// Same rule as Schema: a blank table name is stored as null. The assignment in
				// CopyFrom sends an already stored name through SqlPatternBuilder.c a second time.
				if (null == value)					
					TableValue = null;
				else if(value.Trim().Length == 0)
					TableValue = null;
				else
				{			
					TableValue = SqlPatternBuilder.c(value);
				}
			}
			get{return TableValue;}
		}

	        /// <summary>
	        /// @NODOC
	        /// Gets/sets the value of the data object for the Index description
	        /// </summary>
	        /// <value></value>
	        public string Description
			{
					get{ return m_description; }
					set{ m_description = value; }
			}

		public string Qualifier
		{
			get{ return m_qualifier; }
			set{ m_qualifier = value; }
		}

		public string Alias
		{
			get{ return m_alias; }
			set{ m_alias = value; }
		}

		public string Path
		{
			get{ return m_path; }
			set{ m_path = value; }
		}

		public string Definition
		{
			// Every assignment also passes the text to setInXMLFile, including the one CopyFrom
			// makes, even when the value is unchanged.
			set
			{
				this.DefinitionValue = value;
				setInXMLFile(value);
			}
			get{ return DefinitionValue; }
		}

		public string Storage
		{
			set{ StorageValue = value; }
			get{ return StorageValue; }
		}

		public string Method
		{
			set{ MethodValue = value; }
			get{ return MethodValue; }
		}

		public string Order
		{
			set{ OrderValue = value; }
			get{ return OrderValue; }
		}

		public bool IsAscending
		{
			set{ m_isAscending = value; }
			get{ return m_isAscending; }
		}

		/// <summary>
		/// @NODOC
		/// Gets the boolean value whether the index is unique or not
		/// </summary>
		/// <value></value>
		public bool IsUnique
		{
			set{m_isUnique = value;}
			get{return m_isUnique;}
		}

		public bool IncludeNulls
		{
			set{ m_includeNulls = value; }
			get{ return m_includeNulls; }
		}

		public bool IsClustered
		{
			set{ ClusteredValue = value; }
			get{ return ClusteredValue; }
		}

		public string Tablespace
		{
			set{ TablespaceValue = value; }
			get{ return TablespaceValue; }
		}

		public string Partitioning
		{
			set{ PartitioningValue = value; }
			get{ return PartitioningValue; }
		}

		public string Group
		{
			set{ GroupValue = value; }
			get{ return GroupValue; }
		}

		public bool IsPartitioned
		{
			set{ PartitionedValue = value; }
			get{ return PartitionedValue; }
		}

		public bool IsSystemDefined
		{
			set{ SystemValue = value; }
			get{ return SystemValue; }
		}

		public bool IsEnabled
		{
			set{ EnabledValue = value; }
			get{ return EnabledValue; }
		}

	        /// <summary>
	        /// @NODOC
	        /// Returns the key columns of the index with their ordering
	        /// </summary>
	        public System.Data.DataTable Columns
			{
				// The DataTable is kept by reference, not copied. After CopyFrom both indexes
				// share one table, so row edits made through one show up in the other's
				// ColumnList.
				set
                {
                    if (value == null)
                    {
                        m_columns = null;
                        return;
                    }
                    m_columns = value;
                }
				get{return m_columns;}
			}

		/// <summary>
		/// @NODOC
		/// Builds a string of the format "Column_Name1(Column Ordering),Column_Name2(Column Ordering)"
		/// from the rows of the column table.
		/// </summary>
		/// <param name="colList">Table holding the column name in the first and the ordering in the third field</param>
		/// <returns>Returns the processed string</returns>
		public string BuildColumnList (System.Data.DataTable colList)
		{
			// A null table yields an empty string, the same result as a table with no rows.
			if (null == colList)
				return "";
			string s = "";
			for(int i =0;i< colList.Rows.Count;i++)
			{
				// Each row must have at least three fields, or an IndexOutOfRangeException is
				// thrown. Field 0 is the column name and field 2 its ordering, while field 1 is
				// skipped. A DBNull field renders as an empty string, giving for example "()" for
				// a missing ordering.
				object[] objects = colList.Rows[i].ItemArray;
				string col = objects[0].ToString();
				string ascOrDesc =objects[2].ToString();
				// Example: rows ("ID", x, "ASC") and ("NAME", x, "DESC") build
				// "ID(ASC),NAME(DESC)," before the trim below removes the last comma.
				s+= col+"("+ascOrDesc+"),";
			}
			// Drops the trailing comma. The check keeps Substring from running on an empty string,
			// where the length minus one would be -1.
			if(s.Trim().Length >0 )
				s = s.Substring(0,s.Length - 1);
			return s;
		}

	        /// <summary>
	        /// @NODOC
	        /// Returns the Key Column List in the Index, rebuilt from the column table when it is set
	        /// </summary>
		public string ColumnList
		{
			set{
				// Null and the empty string are stored as empty, while whitespace-only text is
				// kept as given.
				if (null == value)					
					ColumnListValue = "";
				else if(value=="")
					ColumnListValue = "";
				else
				{
					ColumnListValue = value;
				}
			}
			get
			{
				// Whenever Columns is set, the getter rebuilds the list from it and overwrites the
				// stored value. Text given to the setter therefore only survives while Columns is
				// null.
				if (Columns != null) ColumnListValue = BuildColumnList(Columns);
				return ColumnListValue;
			}
		}

		public bool IsPrimary
		{
			set{ PrimaryValue = value; }
			get{ return PrimaryValue; }
		}

		public bool IsRequired
		{
			set{ RequiredValue = value; }
			get{ return RequiredValue; }
		}

		public string Prefix
		{
			set{ PrefixValue = value; }
			get{ return PrefixValue; }
		}

		public string Pool
		{
			set{ PoolValue = value; }
			get{ return PoolValue; }
		}

		public bool IsReverse
		{
			set{ ReverseValue = value; }
			get{ return ReverseValue; }
		}

		public bool IsRemote
		{
			set{ RemoteValue = value; }
			get{ return RemoteValue; }
		}

		public bool IsHidden
		{
			set{ HiddenValue = value; }
			get{ return HiddenValue; }
		}

		public string Filter
		{
			set{ FilterValue = value; }
			get{ return FilterValue; }
		}

        public string Clause
        {
            set { ClauseValue = ""; }
            get { return ClauseValue; }
        }

        public string Options
        {
            set { OptionsValue = ""; }
            get { return OptionsValue; }
        }

        public string Hint
        {
            set { HintValue = ""; }
            get { return HintValue; }
        }

        public string Extra
        {
            set { ExtraValue = ""; }
            get { return ExtraValue; }
        }

		public bool IsLocked
		{
			set{ LockedValue = value; }
			get{ return LockedValue; }
		}

		public bool IsIncluded
		{
			set{ IncludedValue = value; }
			get{ return IncludedValue; }
		}

		public string Condition
		{
			set{ ConditionValue = value; }
			get{ return ConditionValue; }
		}

		public string Title
		{
			set{ this.TitleValue = value; }
			get{ return this.TitleValue; }
		}

		/// <summary>
		/// @NODOC
		/// Copies the settings of the given index into this one
		/// </summary>
		public void CopyFrom(IndexDefinition index)
		{
            // Any exception stops the copy at the failing assignment and is swallowed, so the
            // object may hold a mix of old and new values. A null argument fails on the first line
            // and copies nothing.
            try
            {
                Name = index.Name;
                this.Definition = index.Definition;
                this.Order = index.Order;
                this.Tablespace = index.Tablespace;
                this.Partitioning = index.Partitioning;
                this.Group = index.Group;
                // Columns is assigned before ColumnList. index.ColumnList is rebuilt from index's
                // own table, so the copied list text matches the now shared table.
                Columns = index.Columns;
                this.ColumnList = index.ColumnList;
                IsEnabled = index.IsEnabled;
                this.Table = index.Table;
                this.Storage = index.Storage;
                this.Method = index.Method;
                this.IsPartitioned = index.IsPartitioned;
                Comment = index.Comment;
                IsClustered = index.IsClustered;
            }
            catch (System.Exception) { };
		}
        /// <summary>
        /// @NODOC
        /// </summary>
        /// <param name="CreateString"></param>
        /// <returns></returns>
		public override int Create(string CreateString)
		{
            // Blank text returns -1 without reaching the provider, while a null string throws on
            // Trim. Otherwise the provider's result is returned unchanged.
            if (CreateString.Trim().Length == 0) return -1;
			// Parent must be a DataConn: any other parent makes the cast throw
			// InvalidCastException, and a null parent throws NullReferenceException.
			return ((DataConn)Parent).VsConnInst.IndexObjectProvider.ExecuteCreateObject(this,CreateString);
		}
        /// <summary>
        /// @NODOC
        /// </summary>
        /// <param name="alteredIndexObj"></param>
        /// <param name="CreateString"></param>
        /// <returns></returns>
        public override int Alter(IServerCore alteredIndexObj, string CreateString)
		{
            // Returns -1 when the statement is blank or no altered object is given. The altered
            // object must implement IIndex, or the cast throws.
            if ((CreateString.Trim().Length == 0) || (null == alteredIndexObj)) return -1;
			return ((DataConn)Parent).VsConnInst.IndexObjectProvider.ExecuteAlterObject(this,(IIndex)alteredIndexObj,CreateString);
		}
        /// <summary>
        /// @NODOC
        /// </summary>
        /// <param name="DropString"></param>
        /// <returns></returns>
        public override int Drop(string DropString)
		{
            if (DropString.Trim().Length == 0) return -1;
            return ((DataConn)Parent).VsConnInst.IndexObjectProvider.ExecuteDropObject(this, DropString);
		}
        /// <summary>
        /// @NODOC
        /// </summary>
        /// <returns></returns>
        public override UIPropertyClass ProcessTriggerActions()
		{
            // Returns the property object the connection's index provider already holds, without
            // asking it to create one.
            return ((DataConn)Parent).VsConnInst.IndexObjectProvider.UIParamPropertiesInst;
		}

        /// <summary>
        /// @NODOC
        /// </summary>
        /// <returns></returns>
        public virtual UIPropertyClass CreateUIParamPropertyInst()
		{
            ((DataConn)Parent).VsConnInst.IndexObjectProvider.CreateUIParamPropertyInst();
            return ((DataConn)Parent).VsConnInst.IndexObjectProvider.UIParamPropertiesInst;
		}

	}
}
