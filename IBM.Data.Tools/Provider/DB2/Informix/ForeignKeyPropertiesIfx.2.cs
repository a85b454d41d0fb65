/*
 * Wraps a QForeignKeyIfx so a property grid can show and edit an Informix foreign key. Every
 * property reads from and writes to the wrapped key, so the grid and the key never hold separate
 * values. String setters store null for null or blank input and pass any other text through
 * IdentifierUtilities.Normalize. The two list setters store whatever list they are given. The grid
 * calls QueryDialog and QueryListBox for each property to ask whether that property needs a dialog
 * or a list of choices, and the type list is built from localized strings loaded through CNLS.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// ForeignKeyPropertiesIfx is a concrete class that implements IBM.Data.Tools.Property.ForeignKeyProperties
    /// by delegating the calls to the contained IForeignKey object.
    /// 
    /// Please refer to ForeignKeyProperties for the semantics of this class.
    /// </summary>
    public class ForeignKeyPropertiesIfx : IBM.Data.Tools.Property.ForeignKeyProperties
    {
        /// <summary>
        /// The wrapped key, which every property reads and writes. Both constructors set it and the
        /// ContainedObject setter replaces it, so it must be non-null before any property is used.
        /// </summary>
        private QForeignKeyIfx prp;

        /// <summary>
        /// The constructor allocates a new foreign key object to which this class delegates all calls
        /// and gives it a new name.
        /// </summary>
        public ForeignKeyPropertiesIfx()
        {
            // A new foreign key gets a generated name at once, so the grid never shows it without
            // a name.
            prp = new QForeignKeyIfx() ;
            prp.Name = GetANewName() ;
        }

        /// <summary>
        /// The constructor saves the foreign key object passed in.
        /// </summary>
        /// <param name="key">The schema object to be contained that will implement IForeignKey</param>
        public ForeignKeyPropertiesIfx(QForeignKeyIfx key)
        {
            // Wraps an existing key but clears its name to an empty string, so a caller that wants
            // to keep the key's name must set Name again afterwards. A null key throws
            // NullReferenceException on the next line.
            prp = key ;
            prp.Name = "" ;
        }

        /// <summary>
        /// Generates a new name based on the default foreign key name.
        /// </summary>
        public virtual string GetANewName()
        {
            // Loads the localized default foreign key name and lets UIUtilities.GetANewName build
            // a name from it. The method is virtual, so the default constructor uses whatever base
            // name a subclass supplies.
            return UIUtilities.GetANewName(CNLS.loadString("DEFAULT_FKEY_NAME")) ;
        }

        /// <summary>
        /// See IPropertyDescriptor for documentation.
        /// </summary>
        [Browsable(false)]
        public override IForeignKey ContainedObject
        {
            get
            {
                return prp ;
            }
            set
            {
                // The cast accepts only a QForeignKeyIfx: any other IForeignKey throws
                // InvalidCastException, while null is stored as null.
                prp = (QForeignKeyIfx)value;
            }
        }

        /// <summary>
        /// Name of this Key Specification.
        /// </summary>
        [Editor(typeof(string), typeof(string))]
        [DisplayName("KEYS_LIST_NAME")]
        [Category("KEYS_LIST_GENERAL")]
        [Description("KEYS_LIST_NAME_Desc")]
        public override string Name
        {
            get
            {
                return prp.Name;
            }

            set
            {
                // Null, empty and all-whitespace names become null rather than blank text; for
                // example "   " is stored as null, while " fk1 " is passed to Normalize.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    prp.Name = null;
                }
                else
                {
                    prp.Name = IBM.Data.Tools.db2vcmui.nongui.utilities.IdentifierUtilities.Normalize(value);
                }
            }
        }

        /// <summary>
        /// list of columns that comprise this foreign key
        /// </summary>
        [Browsable(false)]
        [DisplayName("KEYS_LIST_FKEY_COLUMNS")]
        [ReadOnly(true)]
        [Editor(typeof(string), typeof(string))]
        [Category("KEYS_LIST_GENERAL")]
        [Description("KEYS_LIST_FKEY_COLUMNS_Desc")]
        public override SortedList Columns
        {
            get
            {
                // Hidden from the grid and marked read-only, so only code reads or assigns the
                // key's column list.
                return prp.ListOfColumns;
            }

            set
            {
                // Both branches store the value as given, so null clears the list and any other
                // list is kept without checks on its entries.
                if (value == null)
                {
                    prp.ListOfColumns = null;
                }
                else
                {
                    prp.ListOfColumns = value;
                }
            }
        }

        /// <summary>
        /// List of Primary Keys that this key references.
        /// </summary>
        [DisplayName("KEYS_LIST_FKEY_EXTERNAL_PKEYS")]
        [Category("KEYS_LIST_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [ReadOnly(true)]
        [Browsable(false)]
        [Description("KEYS_LIST_FKEY_EXTERNAL_PKEYS_Desc")]
        public override SortedList ExternalPrimaryKeys
        {
            get
            {
                return prp.ExternalPrimaryKeys;
            }

            set
            {
                // Same as Columns: null clears the referenced primary keys and any other list is
                // stored as passed.
                if (value == null)
                {
                    prp.ExternalPrimaryKeys = null;
                }
                else
                {
                    prp.ExternalPrimaryKeys = value;
                }
            }
        }

        /// <summary>
        /// Table that defines this key.
        /// </summary>
        [ReadOnly(true)]
        [Editor(typeof(string), typeof(string))]
        [DisplayName("KEYS_LIST_FKEY_BASE_TABLE")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [Description("KEYS_LIST_FKEY_BASE_TABLE_Desc")]
        public override string ForeignKeyTableName
        {
            get
            {
                return prp.ForeignKeyTableName;
            }

            set
            {
                // Follows the same rule as Name: an empty or whitespace table name is stored as
                // null, and anything else is normalized first.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    prp.ForeignKeyTableName = null; 
                }
                else
                { 
                    prp.ForeignKeyTableName = IBM.Data.Tools.db2vcmui.nongui.utilities.IdentifierUtilities.Normalize(value);
                }
            }
        }

        /// <summary>
        /// Schema of the table that defines this key.
        /// </summary>
        [DisplayName("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA")]
        [Editor(typeof(string), typeof(string))]
        [ReadOnly(true)]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [Description("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA_Desc")]
        public override string ForeignKeyTableSchema
        {
            get
            {
                return prp.ForeignKeyTableSchema;
            }

            set
            {
                // The schema follows the same blank-to-null and Normalize rule as the table name.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    prp.ForeignKeyTableSchema = null; 
                }
                else
                { 
                    prp.ForeignKeyTableSchema = IBM.Data.Tools.db2vcmui.nongui.utilities.IdentifierUtilities.Normalize(value);
                }
            }
        }

        /// <summary>
        /// Action to perform on an update.
        /// </summary>
        [DisplayName("KEYS_LIST_ACTION_ON_UPDATE")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(true)]
        [Description("KEYS_LIST_ACTION_ON_UPDATE_Desc")]
        public override string ActionOnUpdate
        {
            get
            {
                return prp.ActionOnUpdate;
            }

            set
            {
                // The grid shows this property read-only with a PropertyCombo editor, but values
                // set from code still follow the blank-to-null and Normalize rule.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    prp.ActionOnUpdate = null;
                }
                else
                {
                    prp.ActionOnUpdate = IBM.Data.Tools.db2vcmui.nongui.utilities.IdentifierUtilities.Normalize(value);
                }
            }
        }

        /// <summary>
        /// Action to perform on a delete.
        /// </summary>
        [DisplayName("KEYS_LIST_ACTION_ON_DELETE")]
        [ReadOnly(true)]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [Description("KEYS_LIST_ACTION_ON_DELETE_Desc")]
        public override string ActionOnDelete
        {
            get
            {
                return prp.ActionOnDelete;
            }

            set
            {
                // The delete action is stored the same way as the update action.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    prp.ActionOnDelete = null;
                }
                else
                {
                    prp.ActionOnDelete = IBM.Data.Tools.db2vcmui.nongui.utilities.IdentifierUtilities.Normalize(value);
                }
            }
        }

        /// <summary>
        /// This method is a dummy and always returns null for foreign keys because there are no
        /// dialog boxes for any of the properties of the foreign key property descriptor.
        /// </summary>
        /// <param name="whichProp">The constant name string of the property associated with a dialog box.</param>
        /// <returns>The foreign key property descriptor never utilizes property specific dialogs and always returns null.</returns>
        public override System.Windows.Forms.Form QueryDialog(string whichProp)
        {
            // No foreign key property opens a dialog, so every whichProp, known or unknown, gets
            // null.
            return null;
        }

        /// <summary>
        /// This method returns any list of objects to be bound to a list box control based on the parameter whichProp that indicates
        /// to the query which property these values will be associated with in a list box.
        /// </summary>
        /// <param name="whichProp">The constant name string of the property associated with a list box.</param>
        /// <returns>
        /// A list of objects to be populated in a list box control.  These constants are generally associated with lists of possible values
        /// for a property to be selected by the user.  Returns null for any property that does not use a list box for its value to be changed.
        /// </returns>
        public override object QueryListBox(string whichProp)
        {
            object[] objects = null;

            // whichProp is compared with the localized label, not with a fixed key, so the caller
            // must pass the text CNLS returns for "KEYS_LIST_TYPE" in the current language. A null
            // whichProp throws NullReferenceException here.
            if (whichProp.Equals(CNLS.loadString("KEYS_LIST_TYPE")))
            {
                // Offers the three key kinds as localized labels in a fixed order: primary,
                // unique, then foreign.
                objects = new object[3] { CNLS.loadString("KEYS_LIST_PKEY"),
                                          CNLS.loadString("KEYS_LIST_UKEY"),
                                          CNLS.loadString("KEYS_LIST_FKEY") };
            }

            // Any other property name gets null, which means the property has no list of choices.
            return objects;
        }
    }
}
