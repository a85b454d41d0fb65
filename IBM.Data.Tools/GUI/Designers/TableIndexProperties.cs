/*
 * Holds the editable settings of a table index (schema, comment, storage options, name, type,
 * uniqueness and column tables) for display in a property grid, where category, display-name and
 * description attributes carry string keys. The constructor fills the type and page-split defaults
 * with strings loaded through Common.CNLS.loadString. Columns is derived from ColumnsList whenever
 * that table is set, turning each row into a name(order) pair. QueryListBox supplies the choices
 * for combo editors, matched by property name, and SetTableIndexProperties copies a subset of
 * values from another instance through the property setters.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Data;

using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;
using static IBM.Data.Tools.BravoZa.ServerCore;

using System.Data.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.GUI.Designers
{
    using Common = IBM.Data.Tools.Utilities.Common;

    /// <summary>
    /// Index General Page Class for "Index Editor" 
    /// </summary>
    public class TableIndexProperties : UIPropertyClass
    {

        /* Primary Key and Unique Key Properties */
        protected string m_owner = "";
        protected string m_comment = "";
        protected string m_pageSplit = "";
        /// <summary>
        /// PCTFREE and MINPCTREE start at "10" and are kept as strings, so nothing here parses or
        /// range-checks them; the other storage settings start empty.
        /// </summary>
        protected string m_pcTfree = "10";
        protected string m_minPcTreeUsed = "10";
        protected string m_acc = "";
        protected string m_PcTreeLevel2 = "";
        protected string m_ExtentSpace = "";

        /* Index Properties */
        protected string m_Name;
        /// <summary>
        /// Left null until setDefaults runs, so after construction Name is the only index setting
        /// that is still null.
        /// </summary>
        protected string m_IndexType;
        protected string m_Columns;
        protected bool m_isUnique = false;
        /// <summary>
        /// Caller-supplied schema list box, exposed as SchemaList and handed back unchanged by
        /// QueryListBox when the schema choices are requested.
        /// </summary>
        private ListBox m_list = null;
        private ACTION_FLAG m_actionFlag;
        private bool m_SystemGenerated = false;
        protected bool m_bts = false;
        protected bool m_cluster = false;
        protected bool m_allowRevScan = false;
        protected string m_actionOnUpdate;
        protected string m_actionOnDelete;
        /// <summary>
        /// Rows of this table are read by FormatColumnforIndex: item 0 is the column name and item
        /// 2 its order; item 1 is not read here.
        /// </summary>
        private DataTable m_ColumnList = null;
        private DataTable m_AvailColumnList = null;


        public TableIndexProperties()
        {
            // Runs through the property setters, so the default index type passes through
            // FormatUserIdentifier while the page-split default is stored exactly as loaded.
            setDefaults();
        }
        private void setDefaults()
        {
            IndexType = Common.CNLS.loadString("KEYS_LIST_INDEX");
            PageSplit = Common.CNLS.loadString("INDEX_LIST_SYMMETRIC");
        }

        #region *** General
        [Category("KEYS_LIST_GENERAL")]
        [DisplayName("INDEX_LIST_SCHEMA_DESC")]
        [Description("INDEX_LIST_SCHEMA_DESC_DESC")]
        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public string Owner
        {
            get
            {
                return m_owner;
            }
            set
            {
                m_owner = value;
            }
        }

        /// <summary>
        /// Hidden from the grid; it must be set before QueryListBox is asked for schema choices, or
        /// that request gets an empty list box.
        /// </summary>
        [Browsable(false)]
        public ListBox SchemaList
        {
            get
            {
                return m_list;
            }
            set
            {
                m_list = value;
            }
        }

        [Browsable(false)]
        public ACTION_FLAG ActionFlag
        {
            get { return m_actionFlag; }
            set { m_actionFlag = value; }
        }
        [Browsable(false)]
        public bool SystemGenerated
        {
            get { return m_SystemGenerated; }
            set { m_SystemGenerated = value; }
        }

        [Description("INDEX_LIST_COMMENT_DESC")]
        [Category("KEYS_LIST_GENERAL")]
        [DisplayName("INDEX_LIST_COMMENT")]
        public string Comment
        {
            get
            {
                return m_comment;
            }
            set
            {
                m_comment = value;
            }
        }
        /// <summary>
        /// Hidden from the grid but still given a combo editor; its choices come from the
        /// page-split branch of QueryListBox.
        /// </summary>
        [Description("INDEX_LIST_PAGE_SPLIT_DESC")]
        [DisplayName("INDEX_LIST_PAGE_SPLIT")]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        [Browsable(false)]
        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public string PageSplit
        {
            get
            {
                return m_pageSplit;
            }
            set
            {
                m_pageSplit = value;
            }
        }
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        [Description("INDEX_LIST_PCTREE_DESC")]
        [DisplayName("INDEX_LIST_PCTREE")]
        public string PCTFREE
        {
            get
            {
                return m_pcTfree;
            }
            set
            {
                m_pcTfree = value;
            }
        }
        [Description("INDEX_LIST_MINPCTREE_DESC")]
        [DisplayName("INDEX_LIST_MINPCTREE")]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        public string MINPCTREE
        {
            get
            {
                return m_minPcTreeUsed;
            }
            set
            {
                m_minPcTreeUsed = value;
            }
        }

        [Description("BTS")]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        [DisplayName("BTS")]
        public bool BTS
        {
            get
            {
                return m_bts;
            }
            set
            {
                m_bts = value;
            }
        }
        /// <summary>
        /// Operator
        /// </summary>
        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("Operator")]
        [Description("Operator")]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        public string Operator
        {
            get
            {
                return m_acc;
            }
            set
            {
                m_acc = value;
            }
        }
        [DisplayName("INDEX_LIST_LEVEL2_PCTREE")]
        [Description("INDEX_LIST_LEVEL2_PCTREE_DESC")]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        [Browsable(false)]
        public string LEVEL2PCTREE
        {
            get
            {
                return m_PcTreeLevel2;
            }
            set
            {
                m_PcTreeLevel2 = value;
            }
        }
   
        /// <summary>
        /// EXTENT SPACE
        /// </summary>
        [DisplayName("ExtentSpace")]
        [Description("ExtentSpace")]
        public string ExtentSpace
        {
            get
            {
                return m_ExtentSpace;
            }
            set
            {
                m_ExtentSpace = value;
            }
        }
        [DisplayName("INDEX_LIST_CLUSTER")]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        [Description("INDEX_LIST_CLUSTER_DESC")]
        public bool Cluster
        {
            get
            {
                return m_cluster;
            }
            set
            {
                m_cluster = value;
            }
        }

        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        [Description("INDEX_LIST_DISALLOW_DESC")]
        [DisplayName("INDEX_LIST_DISALLOW")]
        public bool AllowReverseScan
        {
            get
            {
                return m_allowRevScan;
            }
            set
            {
                m_allowRevScan = value;
            }
        }

        
        #endregion

        #region *** Index General

        [Category("KEYS_LIST_GENERAL")]
        [Description("INDEX_LIST_NAME_Desc")]        
        [DisplayName("INDEX_LIST_NAME")]
        [Editor(typeof(string), typeof(string))]
        public string Name
        {
            get 
            {
                return m_Name;
            }
            set 
            {
                // Null, empty and whitespace-only names are all stored as null, not as an empty
                // string, so callers should test for null; any other value is passed through
                // FormatUserIdentifier before it is stored.
                if (value == null || value.Trim().Length == 0)
                {
                    m_Name = null;
                    return;
                }
                m_Name = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
                return;
            }
        }

        /// <summary>
        /// Read-only in the grid; it changes only through setDefaults or SetTableIndexProperties,
        /// both of which use this setter.
        /// </summary>
        [ReadOnly(true)]
        [DisplayName("INDEX_LIST_TYPE")]
        [Category("KEYS_LIST_GENERAL")]
        [Description("INDEX_LIST_TYPE_Desc")]
        public string IndexType
        {
            get 
            {
                return m_IndexType;
            }
            set 
            {
                // Same rule as Name: a blank value becomes null and anything else is formatted by
                // FormatUserIdentifier.
                if (value == null || value.Trim().Length == 0)
                {
                    m_IndexType = null;
                    return;
                }
                m_IndexType = db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
                return;
            }
        }

        [TypeConverter(typeof(bool))]
        [Description("INDEX_LIST_IS_UNIQUE_Desc")]
        [DisplayName("INDEX_LIST_IS_UNIQUE")]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        public bool IsUnique
        {
            get
            {
                return m_isUnique;
            }
            set
            {
                m_isUnique = value;
            }
        }
        [Browsable(false)]
        public DataTable ColumnsList
        {
            get
            {
                return m_ColumnList;
            }
            set
            {
                // Assigning a table makes Columns rebuild its text from that table on every read;
                // assigning null stops that, and Columns then returns whatever string was last
                // stored.
                if (value == null)
                {
                    m_ColumnList = null;
                    return;
                }
                else
                {
                    m_ColumnList = value;
                }
            }
        }
        [Browsable(false)]
        public DataTable AvailableColumnsList
        {
            get
            {
                return m_AvailColumnList;
            }
            set
            {
                if (value == null)
                {
                    m_AvailColumnList = null;
                    return;
                }
                else
                {
                    m_AvailColumnList = value;
                }
            }
        }

        public string FormatColumnforIndex(DataTable list1)
        {

            // A null table yields an empty string rather than an exception.
            if (list1 == null)
            {
                return ""; 
            }
            string s = "";
            // Each row adds "name(order),"; for rows (ID, x, ASC) and (NAME, y, DESC) the text
            // becomes "ID(ASC),NAME(DESC)," before the last comma is removed.
            for (int i = 0; i < list1.Rows.Count; i++)
            {
                object[] item = list1.Rows[i].ItemArray;
                string col = item[0].ToString();
                string od =  item[2].ToString();
                s = s + col + "(" +od+")"+ ",";
            }
            // Drops the trailing comma; with zero rows the string is still empty, so this step is
            // skipped and "" is returned.
            if (s.Trim().Length > 0)
            {
                s = s.Substring(0, s.Length - 1);
            }
            return s;
        }

        [ReadOnly(true)]
        [Category("INDEX_LIST_PKEY_UKEY_SPECS")]
        [Description("KEYS_LIST_INDEX_COLUMNS_Desc")]
        [DisplayName("KEYS_LIST_INDEX_COLUMNS")]
        public string Columns
        {
            get
            {
                // While ColumnsList is set, each read overwrites m_Columns with the rebuilt text,
                // so a value given to the setter only survives while ColumnsList is null.
                if (m_ColumnList != null)
                {
                    m_Columns = FormatColumnforIndex(m_ColumnList);
                }


                return m_Columns;
            }
            set
            {
                // Null and empty input are both stored as "", so the getter never returns null
                // once this setter has run.
                if (value == null || value == "")
                {
                    m_Columns = "";
                    return;
                }

                m_Columns = value;
                return;
            }
        }
        #endregion



        public Form QueryDialog(string whichProp)
        {
            Form list = null;

            if (whichProp.Equals("Formula"))
            {
            }

            return list;
        }

        /// <summary>
        /// Builds a new ListBox of choices for the property named whichProp; type, page split and
        /// schema are matched against loaded strings, while "Operator" is matched as a literal. An
        /// unmatched name gives an empty list box.
        /// </summary>
        public ListBox QueryListBox(string whichProp)
        {
            ListBox list = new ListBox();

            if (whichProp.Equals(Common.CNLS.loadString("KEYS_LIST_TYPE")))
            {
                // The type list offers only the index entry, which is also the default set by
                // setDefaults.
                list.Items.Add(Common.CNLS.loadString("KEYS_LIST_INDEX"));
            }
            else if (whichProp.Equals(Common.CNLS.loadString("INDEX_LIST_PAGE_SPLIT")))
            {
                list.Items.Add(Common.CNLS.loadString("INDEX_LIST_SYMMETRIC"));
                list.Items.Add(Common.CNLS.loadString("INDEX_LIST_HIGH"));
                list.Items.Add(Common.CNLS.loadString("INDEX_LIST_LOW"));
            }
            else if (whichProp.Equals(Common.CNLS.loadString("INDEX_LIST_SCHEMA_DESC")))
            {
                // The schema case returns the caller's own list box rather than a copy, so changes
                // to the returned control show up in SchemaList; without one the new empty list is
                // returned.
                if (m_list != null)
                {
                    list = m_list;
                }
            }
            else if (whichProp.Equals("Operator"))
            {
                // Operator choices are fixed literal names, not loaded strings, matching the
                // literal comparison used for this property.
                list.Items.Add("bts_char_ops");
                list.Items.Add("bts_clob_ops");
                list.Items.Add("bts_lvarchar_ops");
                list.Items.Add("bts_nchar_ops");
                list.Items.Add("bts_nvarchar_ops");
                list.Items.Add("bts_varchar_ops");
                list.Items.Add("bts_blob_ops");
                
            }
            return list;
        }

        /// <summary>
        /// Copies values through the setters, so Name and IndexType are formatted again and blank
        /// values become null. Comment, BTS, Cluster, AllowReverseScan, Operator, ExtentSpace,
        /// ActionFlag and AvailableColumnsList are not copied. Any exception, for example from a
        /// null obj, is swallowed, leaving the fields assigned before the failure in place.
        /// </summary>
        public void SetTableIndexProperties(TableIndexProperties obj)
        {
            try
            {
                Name = obj.Name;
                Owner = obj.Owner;
                PageSplit = obj.PageSplit;
                PCTFREE = obj.PCTFREE;
                MINPCTREE = obj.MINPCTREE;
                LEVEL2PCTREE = obj.LEVEL2PCTREE;
                // The DataTable reference is shared with obj rather than copied, so edits to its
                // rows affect both instances; once it is set, Columns here rebuilds from it and
                // the Columns value copied on the next line is replaced on the next read.
                ColumnsList = obj.ColumnsList;
                Columns = obj.Columns;
                IsUnique = obj.IsUnique;
                IndexType = obj.IndexType;
                SystemGenerated = obj.SystemGenerated;
                PageSplit = obj.PageSplit;
            }
            catch
            {
            }
        }

    }
}
