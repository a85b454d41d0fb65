/*
 * Holds the XML schema validation settings for a table column, shown in a property grid under two
 * categories. Table name, schema, column and row are read-only there and are filled by code; the
 * user edits Owner, XSRObjectId and Validate. QueryListBox answers the "XSROwner" key, the same
 * text as Owner's display name, with the caller-assigned SchemaList, or with an empty list box
 * otherwise. SelectedXML is a hidden DataTable carried alongside for other code.
 */
namespace IBM.Data.Tools.GUI.Designers
{
    using System;
    using System.Drawing.Design;
    using System.Data;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Property;
    using IBM.Data.Tools.BravoZa;


    public class XMLValidationProperties : UIPropertyClass
    {
        protected string m_owner = "";
        protected string m_xsrid = "";
        protected string m_tablename = "";
        protected string m_tableschema = "";
        /// <summary>
        /// Backs ColumnName, and mrow below backs Row; both start as "", so the getters return
        /// empty text, not null, before assignment.
        /// </summary>
        protected string mcolanme = "";
        protected string mrow = "";
        private System.Windows.Forms.ListBox m_list;
        private System.Data.DataTable m_selectedXSDlist;
        private bool m_validate;


        public XMLValidationProperties()
        {

        }

        [
        Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Validate"),
        Description("XSR Owner"),
        DisplayName("XSROwner")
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
        /// Schema list Property
        /// </summary>
        [Browsable(false)]
        public ListBox SchemaList
        {
            get { return m_list; }
            set { m_list = value; }
        }

        /// <summary>
        /// A hidden DataTable that nothing in this type reads beyond its accessors, so its columns
        /// are defined by whoever assigns it.
        /// </summary>
        [Browsable(false)]
        public DataTable SelectedXML
        {
            get { return m_selectedXSDlist; }
            set { m_selectedXSDlist = value; }
        }

        /// <summary>
        /// Uses PropertyButton as its editor, unlike Owner, which uses PropertyCombo.
        /// </summary>
        [
        DisplayName("XSR Object"),
        Editor(typeof(PropertyButton), typeof(System.Drawing.Design.UITypeEditor)),
        Category("Validate"),
        Description("XSR Object")
        ]
        public string XSRObjectId
        {
            get { return m_xsrid; }
            set
            {
                m_xsrid = value;
            }

        }


        /// <summary>
        /// Name
        /// </summary>
        [
        ReadOnly(true),
        Description("Table Name"),
        DisplayName("TableName"),
        Category("KEYS_LIST_GENERAL")
        ]
        public string TableName
        {
            get { return m_tablename; }
            set
            {
                m_tablename = value;
            }
        }

        /// <summary>
        /// Table schema
        /// </summary>
        [
        ReadOnly(true),
        Description("Table Schema"),
        DisplayName("TableSchema"),
        Category("KEYS_LIST_GENERAL")
        ]
        public string TableSchema
        {
            get { return m_tableschema; }
            set
            {
                m_tableschema = value;
            }
        }
        /// <summary>
        /// Column name
        /// </summary>
        [
        ReadOnly(true),
        Description("Column"),
        DisplayName("ColumnName"),
        Category("KEYS_LIST_GENERAL")
        ]
        public string ColumnName
        {
            get { return mcolanme; }
            set
            {
                mcolanme = value;
            }
        }
        /// <summary>
        /// Row
        /// </summary>
        [
        Description("Row"),
        ReadOnly(true),
        DisplayName("Row"),
        Category("KEYS_LIST_GENERAL")
        ]
        public string Row
        {
            get { return mrow; }
            set
            {
                mrow = value;
            }
        }

        /// <summary>
        /// Validate
        /// </summary>
        [
        Category("Validate"),
        DisplayName("Validate"),
        Description("Validate"),
        TypeConverter(typeof(bool))
        ]
        public bool Validate
        {
            get { return m_validate; }
            set
            {
                m_validate = value;
            }
        }


        /// <summary>
        /// Used for Formula dialog window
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
        public System.Windows.Forms.ListBox QueryListBox(string whichProp)
        {
            // A fresh empty list box is returned when the key does not match or SchemaList is
            // unset, so callers never get null. whichProp must not be null.
            System.Windows.Forms.ListBox l = new ListBox();


            // Unlike the other designers' keys, this one is compared as raw "XSROwner" text
            // without CNLS.loadString, matching Owner's DisplayName exactly.
            if (whichProp.Equals("XSROwner"))
            {
                // The stored SchemaList instance is returned, not a copy, so changes the caller
                // makes to it persist.
                if (SchemaList != null)
                    l = SchemaList;
            }
            return l;
        }
    }
}
