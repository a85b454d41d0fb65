using IBM.Data.DB2;
using System;
using System.Data.SqlClient;
using System.Resources;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Widgets;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Property-grid model for one table column. Every browsable property reads and writes straight
    /// through to m_col, so the grid always shows the live state of the wrapped column object.
    /// </summary>
    public class TableColumnPropertiesDB2 : TableColumnProperties
    {
        protected IBM.Data.Tools.BravoZa.TableColumn m_col;
        public ArrayList compatibleDTypes_Int      = null;
        public ArrayList compatibleDTypes_Decimal  = null;
        public ArrayList compatibleDTypes_Float    = null;
        public ArrayList compatibleDTypes_Char     = null;
        public ArrayList compatibleDTypes_Graphic  = null;
        public ArrayList compatibleDTypes_Binary   = null;
        public ArrayList compatibleDTypes_Date     = null;

        /// <summary>
        /// Shared by all instances and never reset, so names made by getANewName keep counting up
        /// across every column created in the process.
        /// </summary>
        private static int m_Num;


        public TableColumnPropertiesDB2(VSConnection vsConn)
            : base(vsConn)
        {
            // m_col must exist before setDefaults runs, because the property setters it calls
            // write into m_col and would fail on null.
            m_col = new IBM.Data.Tools.BravoZa.TableColumn(vsConn);
            // setDefaults is virtual and runs from this base constructor, so a subclass override
            // executes before that subclass's own constructor body and field initializers have
            // run. It must not depend on subclass state.
            setDefaults();
            // The name is cleared after the defaults, so a new column starts with an empty name
            // rather than a generated one.
            m_col.Name = "";
        }

        protected virtual void setDefaults()
        {
            // The data type is set before Length, so the length is applied to a column that is
            // already VARCHAR.
            this.DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            AllowNulls = true; //All columns are nullable by default except Identity Col
        }

        [Browsable(false)]
        private string getANewName()
        {
            // The counter is incremented before it is used, so the first generated name ends in 1.
            // This is a plain static increment with no locking.
            m_Num++;
            return CNLS.loadString("DEFAULT_COL_NAME") + m_Num.ToString();
        }

        [Browsable(false)]
        public override IColumn ContainedObject
        {
            get
            {
                return m_col;
            }
            set
            {
                m_col = (TableColumn)value;
            }
        }

        [Editor(typeof(String), typeof(String)),
                     DisplayName("TABCOLS_WGT_COLUMN_NAME"),
                     Category("TABCOLS_WGT_GENERAL"),
                     Description("TABCOLS_WGT_COLUMN_NAME_Desc")]
        public override String Name
        {
            get
            {
                // The name is returned formatted for display, while the setter stores the raw
                // value. Reading a name back can therefore give a different string than the one
                // assigned.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_col.Name);
            }
            set
            {
                m_col.Name = value;
            }
        }

        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor)),
         DisplayName("TABCOLS_WGT_DATA_TYPE"),
         Category("TABCOLS_WGT_GENERAL"),
         Description("TABCOLS_WGT_DATA_TYPE_Desc")]
        public override string DataType
        {
            get
            {
                // A column with no Dtype object reads as an empty type name here. The setter does
                // not make this check and writes to Dtype.Type directly.
                if (m_col.Dtype == null)
                {
                    return "";
                }
                else
                {
                    return SQLIdentifierFormatter.FormatUserIdentifier(m_col.Dtype.Type);
                }
            }
            set
            {
                m_col.Dtype.Type = value;
            }
        }

        [Editor(typeof(string), typeof(string)),
             DisplayName("TABCOLS_WGT_COMMENT"),
             Category("TABCOLS_WGT_GENERAL"),
             Description("TABCOLS_WGT_COMMENT_Desc")]
        public override string Comment
        {
            get
            {
                return m_col.Comment;
            }
            set
            {
                m_col.Comment = value;
            }
        }
        [TypeConverter(typeof(bool)),
         DisplayName("TABCOLS_WGT_ALLOW_NULLS"),
         Category("TABCOLS_WGT_GENERAL"),
         Description("TABCOLS_WGT_ALLOW_NULLS_Desc")]
        public override bool AllowNulls
        {
            get
            {
                return m_col.AllowNulls;
            }
            set
            {
                m_col.AllowNulls = value;
            }
        }

        [TypeConverter(typeof(bool)),
         DisplayName("TABCOLS_WGT_PKEY"),
         Category("TABCOLS_WGT_GENERAL"),
         Description("TABCOLS_WGT_PKEY_Desc")]
        public override bool IsPrimaryKey
        {
            get
            {
                return m_col.IsPrimaryKey;
            }
            set
            {
                m_col.IsPrimaryKey = value;
            }
        }

        [TypeConverter(typeof(bool)),
                     DisplayName("TABCOLS_WGT_BINARY_DATA"),
                     Category("TABCOLS_WGT_GENERAL"),
                     Description("TABCOLS_WGT_BINARY_DATA_Desc")]
        public override bool IsBinaryData
        {
            get
            {
                return m_col.IsBinaryData;
            }
            set
            {
                m_col.IsBinaryData = value;
            }
        }

        [TypeConverter(typeof(bool)),
                     DisplayName("TABCOLS_WGT_IS_PERSISTED"),
                     Category("TABCOLS_WGT_IDENTITY_SPEC"),
                     Description("TABCOLS_WGT_IS_PERSISTED_Desc")]
        public override bool IsPersisted
        {
            get
            {
                return m_col.IsPersisted;
            }
            set
            {
                m_col.IsPersisted = value;
            }
        }

        [TypeConverter(typeof(bool)),
                     DisplayName("TABCOLS_WGT_IS_IDENTITY"),
                     Category("TABCOLS_WGT_IDENTITY_SPEC"),
                     Description("TABCOLS_WGT_IS_IDENTITY_Desc")]
        public override bool IsIdentity
        {
            get
            {
                return m_col.IsIdentity;
            }
            set
            {
                m_col.IsIdentity = value;
            }
        }

        [Editor(typeof(string), typeof(string)),
             DisplayName("TABCOLS_WGT_DATATYPE_SCHEMA"),
             Category("TABCOLS_WGT_GENERAL"),
             Description("TABCOLS_WGT_DATATYPE_SCHEMA_Desc")]
        public override string DataTypeSchema
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(m_col.DataTypeSchema);
            }
            set
            {
                m_col.DataTypeSchema = value;
            }
        }

        [Editor(typeof(int), typeof(int)),
              DisplayName("TABCOLS_WGT_LENGTH"),
              Category("TABCOLS_WGT_GENERAL"),
              Description("TABCOLS_WGT_LENGTH_Desc")]
        public override int Length
        {
            get
            {
                return m_col.Length;
            }
            set
            {
                m_col.Length = value;
            }
        }
        [Editor(typeof(int), typeof(int)),
         DisplayName("TABCOLS_WGT_PRECISION"),
         Category("TABCOLS_WGT_GENERAL"),
         Description("TABCOLS_WGT_PRECISION_Desc")]
        public override int Precision
        {
            get
            {
                return m_col.Precision;
            }
            set
            {
                m_col.Precision = value;
            }
        }
        [Editor(typeof(int), typeof(int)),
         DisplayName("TABCOLS_WGT_SCALE"),
         Category("TABCOLS_WGT_GENERAL"),
         Description("TABCOLS_WGT_SCALE_Desc")]
        public override int Scale
        {
            get
            {
                return m_col.Scale;
            }
            set
            {
                m_col.Scale = value;
            }
        }

        [Editor(typeof(int), typeof(int)),
                     DisplayName("TABCOLS_WGT_NUM_TO_PERSIST"),
                     Category("TABCOLS_WGT_IDENTITY_SPEC"),
                     Description("TABCOLS_WGT_NUM_TO_PERSIST_Desc")]
        public override int NumRowsToPersist
        {
            get
            {
                return m_col.NumRowsToPersist;
            }
            set
            {
                m_col.NumRowsToPersist = value;
            }
        }

        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor)),
                    DisplayName("TABCOLS_WGT_FORMULA"),
                    Category("TABCOLS_WGT_COMPUTED_COL_SPEC"),
                    Description("TABCOLS_WGT_FORMULA_Desc")]
        public override string Formula
        {
            get
            {
                return m_col.Formula;
            }
            set
            {
                m_col.Formula = value;
            }
        }

        [Editor(typeof(string), typeof(string)),
             DisplayName("TABCOLS_WGT_DEFAULT_VALUE"),
             Category("TABCOLS_WGT_COMPUTED_COL_SPEC"),
             Description("TABCOLS_WGT_DEFAULT_VALUE_Desc")]
        public override string DefaultValue
        {
            get
            {
                return m_col.DefaultValue;
            }
            set
            {
                m_col.DefaultValue = value;
            }
        }

        [Editor(typeof(int), typeof(int)),
                     DisplayName("TABCOLS_WGT_IDENTITY_INCREMENT"),
                     Category("TABCOLS_WGT_IDENTITY_SPEC"),
                     Description("TABCOLS_WGT_IDENTITY_INCREMENT_Desc")]
        public override int IdentityIncrement
        {
            get
            {
                return m_col.IdentityIncrement;
            }
            set
            {
                m_col.IdentityIncrement = value;
            }
        }

        [Editor(typeof(int), typeof(int)),
                     DisplayName("TABCOLS_WGT_IDENTITY_SEED"),
                     Category("TABCOLS_WGT_IDENTITY_SPEC"),
                     Description("TABCOLS_WGT_IDENTITY_SEED_Desc")]
        public override int IdentitySeed
        {
            get
            {
                return m_col.IdentitySeed;
            }
            set
            {
                m_col.IdentitySeed = value;
            }
        }
         
        [DisplayName("TABCOLS_WGT_UNITS"),
                     Category("TABCOLS_WGT_GENERAL"),
                     Description("TABCOLS_WGT_UNITS_Desc"),
                     TypeConverter(typeof(PropertyList))]
        public override string Units
        {
            get
            {
                return m_col.Units;
            }
            set
            {
                m_col.Units = value;
            }
        }

        /// <summary>
        /// Builds the choice list for the property whose localized display name is whichProp. Data
        /// types come back as a ListBox, units as a string array, and the formula as an editor
        /// widget. Any other property falls through to CheckWithTheSubClass.
        /// </summary>
        public override Object QueryListBox(String whichProp)
        {
            ListBox LB = new ListBox();
            // Matching is done against the localized display string, so a property is recognized
            // only when whichProp carries the same text that CNLS returns for that key.
            if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
            {
                // For an existing column the list is limited to types equivalent to the current
                // one. The comparison ignores case.
                if (string.Compare(m_col.ActionFlag, ServerCore.ACTION_FLAG.ALTER.ToString(), true) == 0)
                {
                    string[] eTypes = null;
                    bool ret = false;
                    // Equivalent types are asked for only when the provider reports that it
                    // supports this feature. Otherwise the list holds just the current type.
                    if (VsConnInst != null && VsConnInst.IsFeatureSupported(ProviderFeature.EQUIVALENT_DATATYPE_SUPPORT))
                    {
                        eTypes = VsConnInst.GetEquivalentTypes(DataType);
                        if (eTypes != null && eTypes.Length > 0)
                        {
                            ret = true;
                            LB.Items.AddRange(eTypes);
                            return LB;
                        }
                    }//VsConnInst!=null

                    // If no equivalents are found, or the feature is off, the current type is the
                    // only choice, so an existing column cannot switch to an unrelated type.
                    if (!ret)
                    {
                        LB.Items.AddRange(new object[] { DataType });
                        return LB;
                    }
                }
                //For Insert check if the list box contains all the datatype supported by this column
                else if (string.Compare(m_col.ActionFlag, ServerCore.ACTION_FLAG.CREATE.ToString(), false) == 0)
                {
                    // The full supported list is sorted in place before display. This uses
                    // vsConnInst, not the VsConnInst member that is null-checked above.
                    List<string> returning = vsConnInst.GetSupportedDataTypes();
                    returning.Sort();
                    LB.Items.AddRange(returning.ToArray());
                    return LB;
                }
            } // if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
            else
            {
                if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS")))
                {
                    // Unit choices come back as a plain array in the order bytes, megabytes,
                    // gigabytes, and not wrapped in a ListBox.
                    string[] sizing = {CNLS.loadString("BYTES"),
                                CNLS.loadString("MEGA_BYTES"),
                                CNLS.loadString("GIGA_BYTES")};

                    return sizing;
                }
                else
                {
                    if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
                    {
                        // The editor gets this object so that it can read and write the Formula
                        // property.
                        TextEditorWidget editor = new TextEditorWidget();
                        editor.ContainedProperties = this;
                        return editor;
                    }//if(whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
                }//if(whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS"))

            }//if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))

            // This is reached when no branch above returned a value. That includes a data-type
            // request whose action flag is neither update nor insert.
            return CheckWithTheSubClass(whichProp);
        }//public System.Object QueryListBox(System.String whichProp)

        /// <summary>
        /// Base hook for extra choice lists. It always returns null here, so unrecognized
        /// properties get no list.
        /// </summary>
        protected override Object CheckWithTheSubClass(string whichProp)
        {
            return null;
        }

        /// <summary>
        /// Set the contents of the PropertyCommands List
        /// </summary>
        public override void AddPropertyCommands()
        {
            // Set the contents of the PropertyCommands List
            try
            {
                // Each property that appears in the grid gets one command entry with the same
                // flags. The names must match the property names exactly.
                this.PropertyCommands.Add(new PropertyCommand("Name", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Length", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                this.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                this.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                this.PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
                this.PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Formula", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IdentityIncrement", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IdentitySeed", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IsIdentity", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IsPersisted", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IsPrimaryKey", true, false));
                this.PropertyCommands.Add(new PropertyCommand("NumRowsToPersist", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Units", true, false));
            }
            catch (Exception)
            {
            }
        }

    }

}
