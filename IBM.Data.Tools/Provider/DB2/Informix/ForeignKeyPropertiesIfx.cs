using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// This class gets the constraint properties of the (Informix)Foreign Key
    /// </summary>
    public class ForeignKeyPropertiesIfx : ForeignKeyProperties
    {
        /// <summary>
        ///  This is an internal member that holds the 
        /// (informix)foreign key select which needs to be analyzed.
        /// </summary>
        private ForeignKey m_key;

        /// <summary>
        /// Constructor
        /// </summary>
        public ForeignKeyPropertiesIfx()
        {
            // A new key gets a generated default name, so it is never shown unnamed.
            m_key = new ForeignKey();
            m_key.Name = GetANewName();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key"> Foreign key select </param>
        public ForeignKeyPropertiesIfx(ForeignKey key)
        {
            // The passed key is held by reference, not copied, so edits made through this wrapper
            // change the caller's object.
            m_key = key;
            // The key keeps the name it carried; a key without one gets an empty string.
            if (m_key.Name == null)
                m_key.Name = "";
        }

        /// <summary>
        /// Function to GetANewName
        /// </summary>
        /// <returns></returns>
        virtual public String GetANewName()
        {
            // The base text comes from the localized resource "DEFAULT_FKEY_NAME", so the
            // generated name depends on the UI language.
            return (UIUtilities.GetANewName(CNLS.loadString("DEFAULT_FKEY_NAME")));
        }

        /// <summary>
        /// Gets or sets the foreign key select being analyzed.
        /// </summary>
        [Browsable(false)]
        public override IBM.Data.Tools.BravoZa.IForeignKey ContainedObject
        {
            get { return m_key; }
            // The cast throws InvalidCastException for any IForeignKey that is not a ForeignKey.
            set { m_key = (ForeignKey)value; } 
        }

        /// <summary>
        /// Gets or Sets the Name of the (derived from Informix) foreign key select.
        /// </summary>
        [DisplayName("KEYS_LIST_NAME")]
        [Category("KEYS_LIST_GENERAL")]
        [Description("KEYS_LIST_NAME_Desc")]
        [Editor(typeof(string), typeof(string))]
        public override String Name
        {
            get { return m_key.Name; }
            set
            {
                // Null, empty and whitespace-only names are all stored as null, so the key never
                // holds a blank name.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_key.Name = null;
                    return;
                }
                // Only non-blank input reaches the formatter.
                m_key.Name = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        /// <summary>
        /// Gets or sets the foreign key select's columns.
        /// </summary>
        [Description("KEYS_LIST_FKEY_COLUMNS_Desc")]
        [Editor(typeof(string), typeof(string))]
        [DisplayName("KEYS_LIST_FKEY_COLUMNS")]
        [Category("KEYS_LIST_GENERAL")]
        [ReadOnly(true)]
        [Browsable(false)]
        public override SortedList Columns
        {
            get { return m_key.ListOfColumns; }
            set
            {
                // Null is passed through and clears the column list.
                if (value == null)
                {
                    m_key.ListOfColumns = null;
                    return;
                }
                m_key.ListOfColumns = value;
            }
        }
        /// <summary>
        /// Gets or sets the primary keys inside other tables that are references by this constraint.
        /// </summary>
        [DisplayName("KEYS_LIST_FKEY_EXTERNAL_PKEYS")]
        [Description("KEYS_LIST_FKEY_EXTERNAL_PKEYS_Desc")]
        [Editor(typeof(string), typeof(string))]
        [Category("KEYS_LIST_GENERAL")]
        [ReadOnly(true)]
        [Browsable(false)]
        public override SortedList ExternalPrimaryKeys
        {
            get { return m_key.ExternalPrimaryKeys; }
            set
            {
                // Null is passed through and clears the referenced keys.
                if (value == null)
                {
                    m_key.ExternalPrimaryKeys = null;
                    return;
                }
                m_key.ExternalPrimaryKeys = value;
            }
        }

        /// <summary>
        /// Gets or sets the foreign key select's foreign key table name.
        /// </summary>
        [DisplayName("KEYS_LIST_FKEY_BASE_TABLE")]
        [Editor(typeof(string), typeof(string))]
        [Description("KEYS_LIST_FKEY_BASE_TABLE_Desc")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [ReadOnly(true)]
        public override String ForeignKeyTableName
        {
            get { return m_key.ForeignKeyTableName; }
            set
            {
                // Blank input is stored as null, the same rule the Name property uses.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_key.ForeignKeyTableName = null;
                    return;
                }
                m_key.ForeignKeyTableName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }
        /// <summary>
        /// Gets or sets the foreign key select's foreign key table schema.
        /// </summary>
        [DisplayName("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA")]
        [Editor(typeof(string), typeof(string))]
        [Description("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA_Desc")]
        [ReadOnly(true)]
        [Category("KEYS_LIST_FKEY_SPECS")]
        public override String ForeignKeyTableSchema
        {
            get { return m_key.ForeignKeyTableSchema; }
            set
            {
                // Blank input is stored as null, the same rule the Name property uses.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_key.ForeignKeyTableSchema = null;
                    return;
                }
                m_key.ForeignKeyTableSchema = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        /// <summary>
        /// Gets or sets the foreign key select's ON UPDATE action.
        /// </summary>
        [DisplayName("KEYS_LIST_ACTION_ON_UPDATE")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("KEYS_LIST_ACTION_ON_UPDATE_Desc")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [ReadOnly(true)]
        public override String ActionOnUpdate
        {
            get { return m_key.ActionOnUpdate; }
            set
            {
                // Blank input is stored as null, so "no action given" is always represented as
                // null.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_key.ActionOnUpdate = null;
                    return;
                }
                // The chosen action text goes through the same identifier formatting as names.
                m_key.ActionOnUpdate = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        /// <summary>
        /// Gets or sets the foreign key select's ON DELETE action.
        /// </summary>
        [DisplayName("KEYS_LIST_ACTION_ON_DELETE")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("KEYS_LIST_ACTION_ON_DELETE_Desc")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [ReadOnly(true)]
        public override String ActionOnDelete
        {
            get { return m_key.ActionOnDelete; }
            set
            {
                // Blank input is stored as null, so "no action given" is always represented as
                // null.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_key.ActionOnDelete = null;
                    return;
                }
                m_key.ActionOnDelete = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
            }
        }

        /// <summary>
        /// Gets a form to view the related information or property
        /// </summary>
        /// <param name="whichProp">property name given</param>
        /// <returns>Returns the Form to view the related information</returns>	
        public override Form QueryDialog(string whichProp)
        {
            // No property of this key opens a dialog, so callers always get null and must handle
            // it.
            return null;
        }

        /// <summary>
        /// Queries and returns the list of possible values for the given property
        /// -- the key types for the key type property only.
        /// </summary>
        /// <param name="whichProp">property name</param>
        /// <returns>general object</returns>
        public override Object QueryListBox(String whichProp)
        {
            Object[] returnObject = null;
            // The comparison is against the localized caption, so whichProp must be the display
            // text. A null whichProp throws NullReferenceException.
            if (whichProp.Equals(CNLS.loadString("KEYS_LIST_TYPE")))
            {
                // The three key kinds are offered in the fixed order primary, unique, foreign.
                returnObject = new Object[3];
                returnObject[0] = CNLS.loadString("KEYS_LIST_PKEY");
                returnObject[1] = CNLS.loadString("KEYS_LIST_UKEY");
                returnObject[2] = CNLS.loadString("KEYS_LIST_FKEY");
            }
            // This is null for every property other than the key type.
            return returnObject;
        }
    }  // end of class ForeignKeyPropertiesIfx

}  // end of namespace IBM.Data.Tools.Provider.DB2.Informix
