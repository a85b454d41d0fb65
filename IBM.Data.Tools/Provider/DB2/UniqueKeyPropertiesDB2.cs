/*
 * Wraps a unique key so a property grid can edit it, with every property reading or writing the
 * one key held in a field. The parameterless constructor creates a key and names it through the
 * virtual GetANewName; the other constructor adopts an existing key. Typed names are formatted,
 * and blank ones are stored as null.
 */
#region Import

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
#endregion Import

namespace IBM.Data.Tools.Provider.DB2
{
    public class UniqueKeyPropertiesDB2 : UniqueKeyProperties
    {
        #region fields

        /// <summary>
        /// Backing object that every property below reads and writes.
        /// </summary>
        private UniqueKey key = null;

        #endregion fields

        #region constructors

        public UniqueKeyPropertiesDB2()
            : base()
        {
            key = new UniqueKey();
            // A virtual call from a constructor runs the most derived override, so a subclass such
            // as the mainframe wrapper supplies its own default name here.
            key.Name = GetANewName();
        }

        public UniqueKeyPropertiesDB2(UniqueKey key)
        {
            this.key = key;
            // The field holds the caller's key object itself, so an existing name is kept and only
            // an adopted key without a name starts with an empty name rather than a generated one.
            if (this.key.Name == null)
                this.key.Name = "";
        }

        #endregion constructors

        #region methods
        virtual public string GetANewName()
        {
            return IBM.Data.Tools.Utilities.Common.UIUtilities.GetANewName(IBM.Data.Tools.Utilities.Common.CNLS.loadString("DEFAULT_UKEY_NAME"));
        }
        #endregion methods
        #region properties

        /// <summary>
        /// Containedobject
        /// </summary>
        [Browsable(false)]
        override public IUniqueKey ContainedObject
        {
            get { return key; }
            // The cast throws InvalidCastException if the assigned IUniqueKey is not a UniqueKey.
            set { key = (UniqueKey)value; }
        }  

        /// <summary>
        /// Ukeyname property
        /// </summary>
        [DisplayName("KEYS_LIST_NAME")]
        [Description("KEYS_LIST_NAME_Desc")]
        [Category("KEYS_LIST_GENERAL")]
        [System.ComponentModel.EditorAttribute(typeof(string), typeof(string))]
        override public string Name
        {
            get { return key.Name; }
            set
            {
                // Blank input such as "   " trims to length 0 and stores null rather than an empty
                // name, so the getter can return null.
                if (value == null || value.Trim().Length == 0)
                {
                    key.Name = null;
                }
                else
                {
                    key.Name = IBM.Data.Tools.db2vcmui.nongui.utilities.NameUtilities.FormatIdentifier(value);
                }
            }
        }

        /// <summary>
        /// IsUnique property
        /// </summary>
        [Description("KEYS_LIST_IS_UNIQUE_Desc")]
        [Category("KEYS_LIST_UKEY_SPECS")]
        [Browsable(false)]
        [TypeConverterAttribute(typeof(bool))]
        [DisplayName("KEYS_LIST_IS_UNIQUE")]
        override public bool IsUnique
        {
            get { return key.GetUnique(); }
            set { key.SetUnique(value); }
        }

        /// <summary>
        /// Columns property
        /// </summary>
        [Category("KEYS_LIST_GENERAL")]
        [Description("KEYS_LIST_COLUMNS_Desc")]
        [DisplayName("KEYS_LIST_COLUMNS")]
        [Browsable(false)]
        [System.ComponentModel.EditorAttribute(typeof(string), typeof(string))]
        [ReadOnly(true)]
        override public SortedList Columns
        {
            get { return key.ListOfColumns; }
            set
            {
                // A null list clears the key's columns and returns early; any other list is handed
                // to the key as is.
                if (value == null)
                {
                    key.ListOfColumns = null;
                    return;
                }
                key.ListOfColumns = value;
            }
        }

        

        #endregion properties
    }
}
