/*
 * Holds the properties of an XML index on a table for a property grid, and serves the lists its
 * drop-down editors need. Name and IndexType are normalized in their setters, with blank input
 * becoming null; the other text values are stored as given. QueryListBox answers by localized key:
 * a one-item list, a fixed five-item data type list, caller-assigned list boxes for schema and
 * namespace, or a string array for the column key. SetTableXMLIndexProperties copies most values
 * from another instance. FormatColumnforIndex turns a column table into text such as
 * "C1(ASC),C2(DESC)".
 */
namespace IBM.Data.Tools.GUI.Designers
{
    using System;
    using System.Data;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using IBM.Data.Tools.Property;
    using IBM.Data.Tools.db2vcmui.components;
    using System.Windows.Forms;
    using static IBM.Data.Tools.BravoZa.ServerCore;
    using System.Drawing.Design;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;

    public class TableXMLIndexProperties : UIPropertyClass
    {
        protected string m_owner = "";
        private string m_XMLPattern = "";
        protected string m_Namespace = "";
        protected string m_comment = "";
        protected string m_Name;
        protected string m_IndexType;
        protected string m_Column;
        protected string m_DataType;
        /// <summary>
        /// Backs SchemaList; like ColumnList and NamespacesList, it is assigned from outside and
        /// handed out by QueryListBox.
        /// </summary>
        private System.Windows.Forms.ListBox m_list;
        private System.Windows.Forms.ListBox m_NameSpacesList;
        private System.Windows.Forms.ListBox m_ColumnList;
        private ACTION_FLAG m_actionFlag;
        private bool m_SystemGenerated;
        protected string m_actionOnUpdate;
        protected string m_actionOnDelete;
        protected bool m_isUnique;
        private System.Data.DataTable m_AvailColumnList;

        /// <summary>
        /// Constructor
        /// </summary>
        public TableXMLIndexProperties()
        {
            setDefaults();
        }

        private void setDefaults()
        {
        }

        [
        Editor(typeof(PropertyCombo), typeof(UITypeEditor)),
        Description("INDEX_LIST_SCHEMA_DESC_DESC"),
        Category("KEYS_LIST_GENERAL"),
        DisplayName("INDEX_LIST_SCHEMA_DESC")
        ]
        public string Owner
        {
            set
            {
                m_owner = value;
            }

            get
            {
                return m_owner;
            }
        }

        /// <summary>
        /// properties that will show up in drop downs in the property summary view in
        /// the designers -->
        /// </summary>
        [
        TypeConverter(typeof(PropertyList)),
        Description("AXMS_MSG6"),
        Category("KEYS_LIST_GENERAL"),
        DisplayName("AXMS_MSG10")
        ]
        public string Column
        {
            set
            {
                m_Column = value;
            }

            get
            {
                return m_Column;
            }
        }


        [
        Category("KEYS_LIST_GENERAL"),
        DisplayName("XMLPattern"),
        Description("AXMS_MSG7")
        ]
        public string XMLPattern
        {
            get
            {
                return m_XMLPattern;
            }
            set
            {
                m_XMLPattern = value;
            }
        }

        [
        Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor)),
        Description("AXMS_MSG8"),
        Category("KEYS_LIST_GENERAL"),
        DisplayName("DataType")
        ]
        public string DataType
        {
            set
            {
                m_DataType = value;
            }

            get
            {
                return m_DataType;
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        [
        Editor(typeof(string), typeof(string)),
        Description("INDEX_LIST_NAME_Desc"),
        Category("KEYS_LIST_GENERAL"),
        DisplayName("INDEX_LIST_NAME")
        ]
        public string Name
        {
            get { return m_Name; }
            set
            {
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_Name = null;
                }
                else
                {
                    m_Name = Utilities.FormatUserIdentifier(value);
                }
            }
        }


        [
        ReadOnly(true),
        Description("INDEX_LIST_TYPE_Desc"),
        Category("KEYS_LIST_GENERAL"),
        DisplayName("INDEX_LIST_TYPE")
        ]
        public string IndexType
        {
            get { return m_IndexType; }
            set
            {
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_IndexType = null;
                }
                else
                {
                    m_IndexType = Utilities.FormatUserIdentifier(value);
                }
            }
        }

        [
        TypeConverter(typeof(bool)),
        Description("INDEX_LIST_IS_UNIQUE_Desc"),
        Category("INDEX_LIST_PKEY_UKEY_SPECS"),
        DisplayName("INDEX_LIST_IS_UNIQUE")
        ]
        public bool IsUnique
        {
            get { return m_isUnique; }
            set { m_isUnique = value; }
        }


        [Browsable(false)]
        public DataTable AvailableColumnsList
        {
            get { return m_AvailColumnList; }
            set
            {
                if (value == null)
                {
                    m_AvailColumnList = null;
                }
                else
                {
                    m_AvailColumnList = value;
                }
            }
        }

        /// <summary>
        /// Builds a comma-separated "name(ordering)" list from each row's first and third items,
        /// skipping the second. Every row needs at least three items, or the indexing throws.
        /// Example: rows ("ID", x, "ASC") and ("TS", y, "DESC") give "ID(ASC),TS(DESC)".
        /// </summary>
        public string FormatColumnforIndex(DataTable list1)
        {
            // A null table yields "" instead of throwing; an empty table also ends as "".
            if (list1 == null)
            {
                return "";
            }
            string column = "";
            for (int i = 0; i < list1.Rows.Count; ++i)
            {
                object[] col5 = list1.Rows[i].ItemArray;
                // ToString on a DBNull cell gives "", so a missing ordering shows as "ID()".
                string colname = col5[0].ToString();
                string ordering = col5[2].ToString();
                column += colname + "(" + ordering + "),";

            }
            // Each pass appends a trailing comma, so the last character is dropped. The guard
            // skips this for zero rows, where the string is empty and Substring(0, -1) would
            // throw.
            if (column.Trim().Length > 0)
            {
                column = column.Substring(0, (column.Length - 1));
            }
            return column;
        }

        /// <summary>
        /// Used for Formula  dialog window
        /// </summary>
        public System.Windows.Forms.Form QueryDialog(string whichProp)
        {

            System.Windows.Forms.Form f = null;
            if (whichProp.Equals("Formula"))
            {
            }
            return f;
        }

        /// <summary>
        /// Query for the Listbox...
        /// </summary>
        public object QueryListBox(string whichProp)
        {
            // A new empty list box is the fallback, so an unknown key or an unset list yields an
            // empty list, not null. The return type is object because the column branch returns a
            // string array instead.
            System.Windows.Forms.ListBox l = new ListBox();

            // Each key is localized through CNLS.loadString before comparing, so whichProp must
            // match the loaded text and must not be null.
            if (whichProp.Equals(CNLS.loadString("KEYS_LIST_TYPE")))
            {
                l.Items.Add(CNLS.loadString("KEYS_LIST_INDEX"));
            }
            else if (whichProp.Equals(CNLS.loadString("DataType")))
            {
                // Fixed data type choices; they are not read from any source.
                l.Items.Add("DATE");
                l.Items.Add("DOUBLE");
                l.Items.Add("TIMESTAMP");
                l.Items.Add("VARCHAR(255)");
                l.Items.Add("VARCHAR HASHED");
            }
            else if (whichProp.Equals(CNLS.loadString("INDEX_LIST_SCHEMA_DESC")))
            {
                if (SchemaList != null)
                    l = SchemaList;
            }

            else if (whichProp.Equals(CNLS.loadString("AXMS_MSG10")))
            {
                // For the column key, the items of ColumnList are turned with ToString into a new
                // string array, so items "ID" and "NAME" give {"ID","NAME"}. Callers must check
                // for string[] before casting to ListBox. When ColumnList is null, the empty list
                // box falls through instead.
                if (ColumnList != null)
                {
                    l = ColumnList;
                    string[] col = new string[l.Items.Count];
                    for (int i = 0; i < l.Items.Count; i++)
                        col[i] = l.Items[i].ToString();
                    return col;
                }

            }

            else if (whichProp.Equals(CNLS.loadString("NAMESPACE")))
            {
                // As with SchemaList, the stored list box itself is returned, so edits by the
                // caller change NamespacesList.
                if (NamespacesList != null)
                    l = NamespacesList;
            }
            return l;
        }

        /// <summary>
        /// Copies the index properties from another instance
        /// </summary>
        /// <param name="obj"></param>
        public void SetTableXMLIndexProperties(TableXMLIndexProperties obj)
        {
            // Any exception, including one from a null obj, is swallowed. Properties assigned
            // before the failure keep their new values, so a copy can be partial.
            try
            {
                // Name and IndexType pass through their setters again, so blank values from obj
                // become null here too. Comment, IsUnique, ActionFlag, the list boxes and
                // AvailableColumnsList are not copied.
                this.Name = obj.Name;
                this.Owner = obj.Owner;
                this.Column = obj.Column;
                this.DataType = obj.DataType;
                this.XMLPattern = obj.XMLPattern;
                this.Namespace = obj.Namespace;
                this.IndexType = obj.IndexType;
                this.SystemGenerated = obj.SystemGenerated;
            }
            catch (Exception)
            { }
        }


        [
        DisplayName("NAMESPACE"),
        Description("AXMS_MSG9"),
        Category("KEYS_LIST_GENERAL")]
        public string Namespace
        {
            get { return m_Namespace; }
            set
            {
                m_Namespace = value;
            }
        }


        /// <summary>
        /// Supplies the column names that QueryListBox turns into a string array; it is hidden from
        /// the grid, as are the other list, flag and table properties here.
        /// </summary>
        [Browsable(false)]
        public ListBox ColumnList
        {
            get { return m_ColumnList; }
            set { m_ColumnList = value; }
        }


        [Browsable(false)]
        public ACTION_FLAG ActionFlag
        {
            get { return m_actionFlag; }

            set { m_actionFlag = value; }
        }

        [Browsable(false)]
        public System.Windows.Forms.ListBox SchemaList
        {
            get { return m_list; }

            set { m_list = value; }
        }
        [Browsable(false)]
        public System.Windows.Forms.ListBox NamespacesList
        {
            get { return m_NameSpacesList; }

            set { m_NameSpacesList = value; }
        }

        /// <summary>
        /// Copied by SetTableXMLIndexProperties but, being non-browsable, never shown in the grid.
        /// </summary>
        [Browsable(false)]
        public bool SystemGenerated
        {
            get { return m_SystemGenerated; }
            set { m_SystemGenerated = value; }
        }

        /// <summary>
        /// Comment on the object
        /// </summary>
        [
        Category("KEYS_LIST_GENERAL"),
        Description("INDEX_LIST_COMMENT_DESC"),
        DisplayName("INDEX_LIST_COMMENT")
        ]
        public string Comment
        {
            set
            {
                m_comment = value;
            }

            get
            {
                return m_comment;
            }
        }
    }
}
