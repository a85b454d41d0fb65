/*
 * Presents a primary key in the property grid and object details by forwarding Name, IsUnique and
 * Columns to a wrapped ai held in m_key. The parameterless constructor creates a fresh ai with a
 * generated default name; the other wraps an existing one and blanks its name. Only Name is
 * visible in the grid, since IsUnique and Columns are marked not browsable.
 */
using System;
using System.Collections.Generic;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools;
using System.Data.Common;
using System.ComponentModel;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Parser.Common;
using IBM.Data.Tools.DevTool.Common;
using IBM.Data.Tools.DevTool.Database;
using IBM.Data.Tools.DevTool.Table;
using IBM.Data.Tools.Appmgr.Common;
using IBM.Data.Tools.Property;
using System.Data.OleDb;
using IBM.Data.Tools.Connection.Common;
using System.Collections;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DevTool;
using IBM.Data.Tools.DevTool.ExportPane.Common;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using IBM.Data.Tools.Utilities;
using System.Drawing.Design;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Provider.DB2

{
    /// <summary>
    /// This class is used to represent primary key properties in the object detail and property window.
    /// </summary>
    public class PrimaryKeyPropertiesDB2 : PrimaryKeyProperties
    {
        /// <summary>
        /// All overridden properties read and write this object. ContainedObject can swap it, and
        /// later property calls then act on the new one.
        /// </summary>
        private ai m_key;

        #region Constructor
        /// <summary>
        /// Constructor is used to create a new default primary key in the UI object details.
        /// </summary>
        public PrimaryKeyPropertiesDB2()
        {
            ai _key = new ai();
            m_key = _key;
            // GetANewName receives the localized default key name as its base.
            m_key.Name = UIUtilities.GetANewName(CNLS.loadString("DEFAULT_PKEY_NAME"));
        }
        /// <summary>
        /// Constructor is used to wrap the given primary key and clear its name
        /// </summary>
        public PrimaryKeyPropertiesDB2(ai key)
        {
            m_key = key;
            // The name becomes an empty string here, while the Name setter stores null for blank
            // input, so a wrapped key can report either form.
            m_key.Name = "";
        }

        #endregion

        #region OverriddenProperties
        [Browsable(false)]
        public override IPrimaryKey ContainedObject
        {
            get
            {
                return m_key;
            }
            set
            {
                // The cast throws InvalidCastException for any IPrimaryKey that is not an ai.
                this.m_key = (ai)value;

            }
        }
        [DisplayName("KEYS_LIST_NAME")]
        [Description("KEYS_LIST_NAME_Desc")]
        [Category("KEYS_LIST_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        public override string Name
        {
            get
            {
                return m_key.Name;
            } 
            set
            {
                // Null and whitespace-only input both clear the name to null; for example, "   "
                // is stored as null. Any other text is passed untrimmed through utilities.a.c
                // before being stored.
                if(value == null)
                    m_key.Name = null;
                else if(value.Trim().Length == 0)
                    m_key.Name = null;
                else 
                    m_key.Name = IBM.Data.Tools.db2vcmui.nongui.utilities.a.c(value); 
            }
        }
        [DisplayName("KEYS_LIST_IS_UNIQUE")]
        [Browsable(false)]
        [Description("KEYS_LIST_IS_UNIQUE_Desc")]
        [Category("KEYS_LIST_PKEY_SPECS")]
        [TypeConverter(typeof(bool))]
        public override bool IsUnique
        {
            get
            {
                return m_key.a();
            }
            set
            {
                m_key.a(value);
            }
        }
        [DisplayName("KEYS_LIST_COLUMNS")]
        [Editor(typeof(string), typeof(string))]
        [ReadOnly(true)]
        [Description("KEYS_LIST_COLUMNS_Desc")]
        [Category("KEYS_LIST_GENERAL")]
        [Browsable(false)]
        public override SortedList Columns
        {
            get
            {
                return m_key.ListOfColumns;
            }
            set
            {
                // Both branches store the value unchanged, so a null list simply clears the key's
                // columns.
                if (value == null)
                {
                    m_key.ListOfColumns = null;
                }
                else
                {
                    m_key.ListOfColumns = value;
                }
            }
        }
        #endregion

        

    }
}
