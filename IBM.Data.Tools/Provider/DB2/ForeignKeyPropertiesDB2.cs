/*
 * Shows one foreign key, held in a q instance, as property grid entries. Each property reads from
 * or writes to keyInstance. Setters store null for null or all-blank text and otherwise store the
 * result of nongui.utilities.a.c on the value. The attribute strings such as KEYS_LIST_NAME are
 * the same kind of key that CNLS.loadString takes here, and QueryListBox supplies the choices for
 * the key-type list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using nongui = IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.Provider.DB2
{
    public class ForeignKeyPropertiesDB2 : ForeignKeyProperties
    {
        /// <summary>
        /// A new key gets a generated default name. Because GetANewName is virtual, a subclass
        /// override such as the one in ForeignKeyPropertiesZ is the one that runs here, even before
        /// the subclass constructor body.
        /// </summary>
        public ForeignKeyPropertiesDB2()
        {
            q instance = new q();
            this.keyInstance = instance;
            this.keyInstance.Name = this.GetANewName();
        }

        /// <summary>
        /// Wrapping an existing key keeps its Name, setting it to an empty string only when it has
        /// none, instead of generating a name.
        /// </summary>
        public ForeignKeyPropertiesDB2(q key)
        {
            this.keyInstance = key;
            if (this.keyInstance.Name == null)
                this.keyInstance.Name = "";
        }

        public virtual string GetANewName()
        {
            return UIUtilities.GetANewName(CNLS.loadString("DEFAULT_FKEY_NAME"));
        }

        /// <summary>
        /// Hidden from the grid. The setter casts to q, so assigning any other IForeignKey
        /// implementation throws InvalidCastException.
        /// </summary>
        [Browsable(false)]
        public override IForeignKey ContainedObject
        {
            get
            {
                return this.keyInstance;
            }
            set
            {
                this.keyInstance = (q)value;
            }
        }

        [Editor(typeof(string), typeof(string))]
        [DisplayName("KEYS_LIST_NAME")]
        [Category("KEYS_LIST_GENERAL")]
        [Description("KEYS_LIST_NAME_Desc")]
        public override string Name
        {
            get
            {
                return this.keyInstance.Name;
            }
            set
            {
                // Null, empty or all-blank names are stored as null. For example, "   " becomes
                // null, while " FK1 " is passed to nongui.utilities.a.c as given, spaces included.
                if (value == null || value.Trim().Length == 0)
                {
                    this.keyInstance.Name = null;
                    return;
                }
                this.keyInstance.Name = nongui.utilities.a.c(value);
            }
        }

        /// <summary>
        /// Marked read-only and not browsable, so the grid neither shows nor edits the column list,
        /// though code can still get and set it.
        /// </summary>
        [ReadOnly(true)]
        [Category("KEYS_LIST_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [DisplayName("KEYS_LIST_FKEY_COLUMNS")]
        [Description("KEYS_LIST_FKEY_COLUMNS_Desc")]
        [Browsable(false)]
        public override SortedList Columns
        {
            get
            {
                return this.keyInstance.ListOfColumns;
            }
            set
            {
                if (value == null)
                {
                    this.keyInstance.ListOfColumns = null;
                    return;
                }
                this.keyInstance.ListOfColumns = value;
            }
        }

        /// <summary>
        /// Also hidden from the grid; reads and writes go through the overloads of keyInstance.a.
        /// </summary>
        [Category("KEYS_LIST_GENERAL")]
        [ReadOnly(true)]
        [DisplayName("KEYS_LIST_FKEY_EXTERNAL_PKEYS")]
        [Browsable(false)]
        [Description("KEYS_LIST_FKEY_EXTERNAL_PKEYS_Desc")]
        [Editor(typeof(string), typeof(string))]
        public override SortedList ExternalPrimaryKeys
        {
            get
            {
                return this.keyInstance.a();
            }
            set
            {
                if (value == null)
                {
                    this.keyInstance.a(null);
                    return;
                }
                this.keyInstance.a(value);
            }
        }

        /// <summary>
        /// The referenced table name and schema are shown read-only, and their setters follow the
        /// same blank-to-null rule as Name.
        /// </summary>
        [Editor(typeof(string), typeof(string))]
        [ReadOnly(true)]
        [Description("KEYS_LIST_FKEY_BASE_TABLE_Desc")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [DisplayName("KEYS_LIST_FKEY_BASE_TABLE")]
        public override string ForeignKeyTableName
        {
            get
            {
                return this.keyInstance.b();
            }
            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    this.keyInstance.e(null);
                    return;
                }
                this.keyInstance.e(nongui.utilities.a.c(value));
            }
        }

        [Editor(typeof(string), typeof(string))]
        [DisplayName("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [ReadOnly(true)]
        [Description("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA_Desc")]
        public override string ForeignKeyTableSchema
        {
            get
            {
                return this.keyInstance.f();
            }
            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    this.keyInstance.c(null);
                    return;
                }
                this.keyInstance.c(nongui.utilities.a.c(value));
            }
        }

        /// <summary>
        /// Shown read-only with a PropertyCombo editor; the setter applies the blank-to-null rule
        /// before storing through keyInstance.d.
        /// </summary>
        [Description("KEYS_LIST_ACTION_ON_UPDATE_Desc")]
        [ReadOnly(true)]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [DisplayName("KEYS_LIST_ACTION_ON_UPDATE")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        public override string ActionOnUpdate
        {
            get
            {
                return this.keyInstance.c();
            }
            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    this.keyInstance.d(null);
                    return;
                }
                this.keyInstance.d(nongui.utilities.a.c(value));
            }
        }

        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("KEYS_LIST_ACTION_ON_DELETE_Desc")]
        [Category("KEYS_LIST_FKEY_SPECS")]
        [ReadOnly(true)]
        [DisplayName("KEYS_LIST_ACTION_ON_DELETE")]
        public override string ActionOnDelete
        {
            get
            {
                return this.keyInstance.a();
            }
            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    this.keyInstance.b(null);
                    return;
                }
                this.keyInstance.b(nongui.utilities.a.c(value));
            }
        }

        /// <summary>
        /// Returns null for every property, so no property opens its own dialog here.
        /// </summary>
        public override Form QueryDialog(string whichProp)
        {
            return null;
        }

        /// <summary>
        /// Returns the labels loaded for KEYS_LIST_PKEY, KEYS_LIST_UKEY and KEYS_LIST_FKEY only
        /// when whichProp equals the localized KEYS_LIST_TYPE text, and null for any other property
        /// name. whichProp must not be null, since Equals is called on it.
        /// </summary>
        public override object QueryListBox(string whichProp)
        {
            object[] result = null;
            if (whichProp.Equals(CNLS.loadString("KEYS_LIST_TYPE")))
            {
                result = new object[]
                {
                    CNLS.loadString("KEYS_LIST_PKEY"),
                    CNLS.loadString("KEYS_LIST_UKEY"),
                    CNLS.loadString("KEYS_LIST_FKEY")
                };
            }
            return result;
        }

        private q keyInstance;

        private static int uniqueIdForNames;
    }

}
