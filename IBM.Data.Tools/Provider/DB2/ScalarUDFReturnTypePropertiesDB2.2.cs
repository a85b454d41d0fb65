/*
 * Exposes the return value of a scalar user-defined function as properties for a property grid.
 * Every browsable property reads and writes straight through to the contained object m_sp, so the
 * grid and whatever else holds that object see the same state. QueryListBox supplies the drop-down
 * choices. For the data type it asks the connection for its supported types, sorts them, then
 * strips the ones the server's feature flags rule out. AddPropertyCommands registers the editable
 * properties by name, and a block of hidden properties near the end accepts writes and always
 * returns fixed values.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using IBM.Data.Tools;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using System.Drawing.Design;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;



namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Holds no return-type state of its own; every value lives in m_sp, so swapping
    /// ContainedObject changes what every property reports.
    /// </summary>
    public class ScalarUDFReturnTypePropertiesDB2 : UDFReturnTypeProperties
    {

        /// <summary>
        /// The shared backing object that every getter and setter here dereferences, so it must be
        /// set before any property is touched.
        /// </summary>
        protected w m_sp;
        public String[] dtypes = IBM.Data.Tools.db2vcmui.nongui.an.a;

        /// <summary>
        /// Adopts an existing object as it stands: no defaults are applied, so the grid shows
        /// whatever values param already carries.
        /// </summary>
        public ScalarUDFReturnTypePropertiesDB2(w param)
        {
            m_sp = param;
        }
        public ScalarUDFReturnTypePropertiesDB2(VSConnection vsConn)
            : base(vsConn)
        {
            // m_sp must be created before setDefaultProperties, because the DataType and Length
            // setters write straight into it.
            m_sp = new w(vsConn, false);
            setDefaultProperties();
        }

        /// <summary>
        /// SortedList's indexer looks values up by key, so lst must hold keys 1 to 5. For example
        /// {1:"DECIMAL", 2:"0", 3:"10", 4:"2", 5:"BYTES"} gives DECIMAL with length 0, precision
        /// 10, scale 2 and units BYTES.
        /// </summary>
        public void initializeProperties(System.Collections.SortedList lst)
        {
            DataType = lst[1].ToString();
            // Convert.ToInt32 throws FormatException on non-numeric text, and a null entry fails
            // at ToString, so the numeric keys must hold integer strings.
            Length = Convert.ToInt32(lst[2].ToString());
            Precision = Convert.ToInt32(lst[3].ToString());
            Scale = Convert.ToInt32(lst[4].ToString());
            Units = lst[5].ToString();

        }

        //Set Default Properties for a given function
        private void setDefaultProperties()
        {
            // A new function's return type starts as VARCHAR with the provider's default VARCHAR
            // length; precision, scale and units keep whatever the new object started with.
            DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
        }




        #region XpropertiesO Where O is the name of the object

        //Set Contained Object
        [Browsable(false)]
        public override IParameter ContainedObject
        {
            // The cast throws InvalidCastException for any IParameter that is not a w.
            set { m_sp = (IBM.Data.Tools.BravoZa.w)value; }
            get { return m_sp; }
        }

        //Descriptive Properties


        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_Desc")]
        public override string DataType
        {
            get
            {
                // With no data type object yet, the grid shows an empty string rather than
                // throwing.
                if (m_sp.m_dataType == null)
                    return "";
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.m_dataType.a());
            }
            set
            {
                // Writes through m_dataType, so a data type object must already exist on m_sp.
                m_sp.m_dataType.a(value);
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA")]
        [Editor(typeof(string), typeof(string))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA_Desc")]
        public override string DataTypeSchema
        {
            get
            {
                // Formatting is applied only on read; the setter stores the raw text unchanged.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema);
            }
            set
            {
                m_sp.DataTypeSchema = value;
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_LENGTH")]
        [Editor(typeof(int), typeof(int))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_LENGTH_Desc")]
        public override int Length
        {
            get
            {
                // Length, precision and scale pass through with no range check, so any int the
                // grid accepts is stored as is.
                return m_sp.m_length;
            }
            set
            {
                m_sp.m_length = value;
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_PRECISION")]
        [Editor(typeof(int), typeof(int))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_PRECISION_Desc")]
        public override int Precision
        {
            get
            {
                return m_sp.m_precision;
            }
            set
            {
                m_sp.m_precision = value;
            }

        }

        [DisplayName("UDFRTNTYPE_WGT_SCALE")]
        [Editor(typeof(int), typeof(int))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_SCALE_Desc")]
        public override int Scale
        {
            get
            {
                return m_sp.m_scale;
            }
            set
            {
                m_sp.m_scale = value;
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_BINARY_DATA")]
        [TypeConverter(typeof(bool))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_BINARY_DATA_Desc")]
        public override bool IsBinaryData
        {
            get
            {
                return m_sp.m_binaryData;
            }
            set
            {
                m_sp.m_binaryData = value;
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_UNITS")]
        [TypeConverter(typeof(PropertyList))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_UNITS_Desc")]
        [Browsable(true)]
        public override string Units
        {
            get
            {
                // Units is stored in the m_scaleType field of the contained object, and its
                // choices come from QueryListBox.
                return m_sp.m_scaleType;
            }
            set
            {
                m_sp.m_scaleType = value;
            }
        }
        
        [DisplayName("UDFRTNTYPE_WGT_COMMENT")]
        [Editor(typeof(string), typeof(string))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Browsable(false)]
        [Description("UDFRTNTYPE_WGT_COMMENT_Desc")]
        public override string Comment
        {
            get
            {
                return m_sp.Comment;
            }
            set
            {
                m_sp.Comment = value;
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_COLUMN_NAME")]
        [Editor(typeof(string), typeof(string))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_COLUMN_NAME_Desc")]
        [Browsable(false)]
        public override string Name
        {
            get
            {
                // As with the schema, the formatted form is shown while the setter stores the raw
                // name.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
            }
            set
            {
                m_sp.Name = value;
            }
        }


        #region InitializeFromData
        /// <summary>
        /// whichProp is matched against the localized display names from CNLS.loadString, not the
        /// property names, so callers pass the text the grid shows.
        /// </summary>
        public override object QueryListBox(string whichProp)
        {
            ListBox dummylist = new ListBox();
            if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_DATA_TYPE")) || whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_UNITS")))
            {
                if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_UNITS")))
                {
                    // Units gets a plain string array of three localized labels, while the data
                    // type gets a populated ListBox; callers must handle both shapes.
                    return new String[] { CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") };

                }
                // Sorted before filtering. List.Remove keeps the order of what remains, so
                // ["VARCHAR","INTEGER","ROWID"] on a server without RowId becomes
                // ["INTEGER","VARCHAR"].
                List<string> datatypes = vsConnInst.GetSupportedDataTypes();
                datatypes.Sort();
                RemoveUnsupportedTypes(ref datatypes);
                dummylist.Items.AddRange(datatypes.ToArray());
                return dummylist;
            }
            else
            {
                // Any other property falls through to the subclass hook, which returns null here.
                return CheckWithTheSubClass(whichProp);
            }
        }

        /// <summary>
        /// Applies one feature flag per type. LONG VARCHAR and LONG VARGRAPHIC are checked first
        /// without the space and then with it, so whichever spelling the server list uses is
        /// dropped. If VsConnInst is null the list is returned unfiltered.
        /// </summary>
        private void RemoveUnsupportedTypes(ref List<string> list)
        {
            if (VsConnInst != null)
            {
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LongVarchar))
                {
                    if (list.Contains("LONGVARCHAR"))
                    {
                        list.Remove("LONGVARCHAR");
                    }
                    else if (list.Contains("LONG VARCHAR"))
                    {
                        list.Remove("LONG VARCHAR");
                    }
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LongVargraphic))
                {
                    if (list.Contains("LONGVARGRAPHIC"))
                    {
                        list.Remove("LONGVARGRAPHIC");
                    }
                    else if (list.Contains("LONG VARGRAPHIC"))
                    {
                        list.Remove("LONG VARGRAPHIC");
                    }
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.Datalink))
                {
                    if (list.Contains("DATALINK"))
                    {
                        list.Remove("DATALINK");
                    }
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.RowId))
                {
                    if (list.Contains("ROWID"))
                    {
                        list.Remove("ROWID");
                    }
                }
                // Unlike the checks above, this one removes types when the feature is reported as
                // supported: SERIAL, SERIAL8, TEXT, BYTE, CLOB and BLOB are then dropped as return
                // types.
                if (VsConnInst.IsFeatureSupported(ProviderFeature.RestrictedUDFReturnTypes))
                {
                    if (list.Contains(VSDataType.SQL_TYPE_SERIAL))
                    {
                        list.Remove(VSDataType.SQL_TYPE_SERIAL);
                    }
                    if (list.Contains(VSDataType.SQL_TYPE_SERIAL8))
                    {
                        list.Remove(VSDataType.SQL_TYPE_SERIAL8);
                    }
                    if (list.Contains(VSDataType.SQL_TYPE_TEXT))
                    {
                        list.Remove(VSDataType.SQL_TYPE_TEXT);
                    }
                    if (list.Contains(VSDataType.SQL_TYPE_BYTE))
                    {
                        list.Remove(VSDataType.SQL_TYPE_BYTE);
                    }
                    if (list.Contains(VSDataType.SQL_TYPE_CLOB))
                    {
                        list.Remove(VSDataType.SQL_TYPE_CLOB);
                    }
                    if (list.Contains(VSDataType.SQL_TYPE_BLOB))
                    {
                        list.Remove(VSDataType.SQL_TYPE_BLOB);
                    }
                }
            }
        }

        #endregion InitializeFromData

        // Allows the subclass to check for its own dynamic comboboxes.
        protected override Object CheckWithTheSubClass(String whichProp)
        {
            // Returning null means QueryListBox offers no list for properties other than data type
            // and units.
            return null;
        }

        public override void AddPropertyCommands()
        {

            try
            {
                // Each command names a property by its string name. AddSubClassPropertyCommands
                // runs after these eight, so subclass entries follow them.
                this.PropertyCommands.Add(new PropertyCommand("Length", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                this.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                this.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Units", true, false));

                AddSubClassPropertyCommands();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// This and the hidden properties that follow are kept out of the grid by Browsable(false).
        /// Their setters discard the value, and their getters return null, false or 0 no matter
        /// what was written.
        /// </summary>
        [Browsable(false)]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [TypeConverter(typeof(PropertyList))]
        [Category("SPPARAM_WGT_GENERAL")]
        public string DataTypeStyle
        {
            set
            {
            }
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("IDS_PARAM_LIKE")]
        public string Like_OwnerName
        {
            set
            {
            }
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("IDS_PARAM_LIKE")]

        public string Like_TableName
        {
            set
            {
            }
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("IDS_PARAM_LIKE")]

        public string Like_ColumnName
        {
            set
            {
            }
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [TypeConverter(typeof(PropertyList))]
        [Category("IDS_PARAM_REF")]

        public string References_Type
        {
            set
            {
            }
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        [TypeConverter(typeof(Boolean))]
        [Category("IDS_PARAM_REF")]
        public Boolean References_DefaultNull
        {
            set
            {
            }
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Always null; a default value written here is not kept.
        /// </summary>
        [Browsable(false)]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [Editor(typeof(string), typeof(string))]
        [Category("SPPARAM_WGT_GENERAL")]
        public string DefaultValue
        {
            get
            {
                return null;
            }
            set
            {
            }

        }
        /// <summary>
        /// Always reports 0 as the start index.
        /// </summary>
        [Browsable(false)]
        [Editor(typeof(int), typeof(int))]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        public int StartIndex
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        [Browsable(false)]
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        [Editor(typeof(string), typeof(string))]
        [Category("SPPARAM_WGT_GENERAL")]
        public string TimeQualifier
        {
            set
            {
            }
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        [DisplayName("TABCOLS_WGT_Storage")]
        [Description("TABCOLS_WGT_Storage_Desc")]
        [Editor(typeof(string), typeof(string))]
        [Category("SPPARAM_WGT_GENERAL")]
        public string Storage
        {
            get
            {
                return null;
            }
            set
            {
            }

        }

        /// <summary>
        /// Always reports 0, whatever value is assigned.
        /// </summary>
        [Browsable(false)]
        [DisplayName("TABCOLS_WGT_Reserve")]
        [Description("TABCOLS_WGT_Reserve_Desc")]
        [Editor(typeof(int), typeof(int))]
        [Category("SPPARAM_WGT_GENERAL")]

        public int Reserve
        {
            set
            {
            }
            get
            {
                return 0;
            }
        }

        #endregion XpropertiesO
    }
}
