using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Collections.Generic;

namespace IBM.Data.Tools.Provider.DB2 
{
    #region TableUDFReturnTypePropertiesDB2
    /// <summary>
    /// Property-grid wrapper for one column of a table-returning function. Every visible property
    /// reads and writes through the wrapped Parameter, so edits land directly on that object.
    /// </summary>
    public class TableUDFReturnTypePropertiesDB2 : UDFReturnTypeProperties 
    {
        #region Data members

        protected Parameter m_sp;
        /// <summary>
        /// Static, so the counter is shared by every instance in the process and names keep
        /// increasing across editors.
        /// </summary>
        private static int m_Num;
        public string[] dtypes = IBMDB2DataType.DBTYPE_LIST;

        #endregion

        #region private constructor

        /// <summary>
        /// Wraps an existing parameter as is; setDefaults is not applied here, so the current type
        /// and length are kept.
        /// </summary>
        public TableUDFReturnTypePropertiesDB2(Parameter param)
        {
            m_sp = param;
        }

        /// <summary>
        /// A new column starts as VARCHAR with the default length; see setDefaults.
        /// </summary>
        public TableUDFReturnTypePropertiesDB2(VSConnection vsConn)
            : base(vsConn)
        {
            m_sp = new Parameter(vsConn, false);
            setDefaults();
        }

        #endregion

        #region Method

        /// <summary>
        /// Expects at least six entries, read by index 0 to 5 in this order: name, data type,
        /// length, precision, scale, units. Length, precision and scale must parse as integers, or
        /// Convert.ToInt32 throws.
        /// </summary>
        public void initializeProperties(SortedList lst)
        {
            Name = lst[0].ToString();
            DataType = lst[1].ToString();
            Length = System.Convert.ToInt32(lst[2].ToString());
            Precision = System.Convert.ToInt32(lst[3].ToString());
            Scale = System.Convert.ToInt32(lst[4].ToString());
            Units = lst[5].ToString();
        }

        /// <summary>
        /// It sets the default type (which is VARCHAR) and default Length of the parameter/udf column
        /// </summary>
        private void setDefaults()
        {
            // The type is set before the length so the length applies to a VARCHAR column.
            DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
        }

        #endregion

        #region Property Methods

        [Browsable(false)]
        public override IParameter ContainedObject
        {
            get { return m_sp; }
            // The cast throws if the grid hands in an IParameter that is not a Parameter.
            set { m_sp = (Parameter)value; }
        }
        #region UDFReturn Type Properties
        /// <summary>
        /// Gets or Sets the name of the return column.
        /// </summary>
        /// <value></value>
        [Editor(typeof(string), typeof(string))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_COLUMN_NAME_Desc")]
        [DisplayName("UDFRTNTYPE_WGT_COLUMN_NAME")]
        public override string Name
        {
            get 
            {
                // Reads return the formatted identifier, while writes store the raw value, so a
                // read after a write may differ from what was written.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
            }
            set 
            {
                m_sp.Name = value;
            }
        }
        /// <summary>
        /// Gets or Sets Data Type of the Parameter.
        /// </summary>
        /// <value></value>
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_Desc")]
        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE")]
        public override string DataType
        {
            get
            {
                // A missing type reads as an empty string rather than failing. The setter has no
                // such guard and dereferences Dtype directly.
                if (m_sp.Dtype == null)
                {
                    return "";
                }
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.Type);
            }
            set 
            {
                m_sp.Dtype.Type = value;
            }
        }

        /// <summary>
        /// Gets or Sets the DataType schema name of the Parameter.
        /// </summary>
        /// <value></value>
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA_Desc")]
        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA")]
        [Editor(typeof(string), typeof(string))]
        public override string DataTypeSchema
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema);
            }
            set 
            {
                m_sp.DataTypeSchema = value;
            }
        }

        /// <summary>
        /// Gets or Sets the Length of the Column
        /// </summary>
        /// <value></value>
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("UDFRTNTYPE_WGT_LENGTH_Desc")]
        [DisplayName("UDFRTNTYPE_WGT_LENGTH")]
        public override int Length
        {
            get { return m_sp.Length; }
            set { m_sp.Length = value; }
        }
        /// <summary>
        ///  Gets or Sets column precision.
        /// </summary>
        /// <value></value>
        [DisplayName("UDFRTNTYPE_WGT_PRECISION")]
        [Editor(typeof(int), typeof(int))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_PRECISION_Desc")]
        public override int Precision
        {
            get { return m_sp.Precision; }
            set { m_sp.Precision = value; }
        }

        #region Intialize the return parameter

        /// <summary>
        ///  Gets or Sets column Scale.
        /// </summary>
        /// <value></value>
        [Editor(typeof(int), typeof(int))]
        [DisplayName("UDFRTNTYPE_WGT_SCALE")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_SCALE_Desc")]
        public override int Scale
        {
            get { return m_sp.Scale; }
            set { m_sp.Scale = value; }
        }

        /// <summary>
        ///  TRUE - if this column contains Binary data : change the way data is retrieved
        /// </summary>
        /// <value></value>
        [TypeConverter(typeof(bool))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_BINARY_DATA_Desc")]
        [DisplayName("UDFRTNTYPE_WGT_BINARY_DATA")]
        public override bool IsBinaryData
        {
            // Marking a column as binary changes how its data is retrieved.
            set { m_sp.IsBinaryData = value; }
            get { return m_sp.IsBinaryData; }
        }

        /// <summary>
        /// 'BYTES, MEGA BYTES, GIGA BYTES' - else empty
        /// </summary>
        /// <value></value>
        [Description("UDFRTNTYPE_WGT_UNITS_Desc")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [TypeConverter(typeof(PropertyList))]
        [DisplayName("UDFRTNTYPE_WGT_UNITS")]
        public override string Units
        {
            get { return m_sp.Units; }
            set { m_sp.Units = value; }
        }

        #endregion

        /// <summary>
        /// Gets or Sets comment for this UDF return type.
        /// </summary>
        /// <value></value>
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Browsable(false)]
        [Description("UDFRTNTYPE_WGT_COMMENT_Desc")]
        [DisplayName("UDFRTNTYPE_WGT_COMMENT")]
        public override string Comment
        {
            get { return m_sp.Comment; }
            set { m_sp.Comment = value; }
        }

        #endregion

        /// <summary>
        /// This method returns a new name for the column
        /// </summary>
        /// <returns></returns>
        [Browsable(false)]
        private string getANewName()
        {// increase member for each allocation
            // Incremented before use, so the first name generated ends in 1.
            m_Num ++;
            string default_rtntype_name = CNLS.loadString("UDF_DEFAULT_RTNTYPE_NAME");

            return default_rtntype_name + m_Num;
        }

        /// <summary>
        /// Gets the list of values for the given property
        /// </summary>	
        /// <param name="whichProp"></param>
        /// <returns>whichProp value</returns>
        public override object QueryListBox(string whichProp)
        {
            ListBox listbox = new ListBox();
            // The property is identified by its localized display name, so the same resource key
            // must be used here and in DisplayName.
            if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_DATA_TYPE")))
            {
                List<string> supportedDataTypes = vsConnInst.GetSupportedDataTypes();
                // Sorted before filtering. Removals keep the order, so the combo box shows the
                // list alphabetically.
                supportedDataTypes.Sort();
                updateListOfParameterDataTypes(ref supportedDataTypes);
                listbox.Items.AddRange(supportedDataTypes.ToArray());
                return listbox;
            }

            // Units are offered as a plain string array, not a ListBox, to match the PropertyList
            // type converter on Units.
            if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_UNITS")))
            {
                string[] items ={
						CNLS.loadString("BYTES"), 
						CNLS.loadString("MEGA_BYTES"),
						CNLS.loadString("GIGA_BYTES")
					};
                return items;
            }

            // Anything other than data type or units falls to the subclass hook, which returns
            // null for this type.
            return CheckWithTheSubClass(whichProp);
        }

        /// <summary>
        /// Removes the data types that the connection does not support
        /// </summary>
        /// <param name="supportedDataTypes"></param>
        private void updateListOfParameterDataTypes(ref List<string> supportedDataTypes)
        {
            // With no connection, the list is returned unchanged.
            if (VsConnInst != null)
            {
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARCHAR))
                {
                    // Providers spell the long types either with or without a space. Only the
                    // first spelling found is removed.
                    if (supportedDataTypes.Contains("LONGVARCHAR"))
                    {
                        supportedDataTypes.Remove("LONGVARCHAR");
                    }
                    else if (supportedDataTypes.Contains("LONG VARCHAR"))
                    {
                        supportedDataTypes.Remove("LONG VARCHAR");
                    }
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARGRAPHIC))
                {
                    if (supportedDataTypes.Contains("LONGVARGRAPHIC"))
                    {
                        supportedDataTypes.Remove("LONGVARGRAPHIC");
                    }
                    else if (supportedDataTypes.Contains("LONG VARGRAPHIC"))
                    {
                        supportedDataTypes.Remove("LONG VARGRAPHIC");
                    }
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.DATALINK))
                {
                    if (supportedDataTypes.Contains("DATALINK"))
                    {
                        supportedDataTypes.Remove("DATALINK");
                    }
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.ROWID))
                {
                    if (supportedDataTypes.Contains("ROWID"))
                    {
                        supportedDataTypes.Remove("ROWID");
                    }
                }
                // This check is the reverse of the ones above. These types are removed when the
                // feature is supported, not when it is missing.
                if (VsConnInst.IsFeatureSupported(ProviderFeature.DOTNET_TYPES_DB_OTHERS))
                {
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL8))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL8);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_TEXT))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_TEXT);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BYTE))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_BYTE);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_CLOB))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_CLOB);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BLOB))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_BLOB);
                    }
                }
            }
        }

        /// <summary>
        /// A UDF return type has no subclass properties
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        protected override object CheckWithTheSubClass(string whichProp)
        {
            return null;
        }

        /// <summary>
        /// This function adds the property commands for the UDF return type.
        /// </summary>
        public override void AddPropertyCommands()
        {
            // Any failure while registering is swallowed, so later commands in the list may go
            // unregistered with no error.
            try
            {
                //General Tab
                base.PropertyCommands.Add(new PropertyCommand("Name", true, false));
                // The order of this list sets the order in which the commands are registered.
                base.PropertyCommands.Add(new PropertyCommand("Length", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                base.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                // AllowNulls is registered even though this class does not declare it, so it must
                // come from the base type.
                base.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                base.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Units", true, false));

                AddSubClassPropertyCommands();
            }
            catch (System.Exception) { }
        }

        #region Unused/Inherited methods

        [TypeConverter(typeof(PropertyList))]
        [Browsable(false)]
        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string DataTypeStyle
        {
            // The members in this region are hidden from the grid and ignore writes. Reads return
            // null, false or 0 because these parameter options do not apply to a returned column.
            set { }
            get { return null; }
        }
        [Category("IDS_PARAM_LIKE")]
        [Browsable(false)]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        public string Like_OwnerName
        {
            set { }
            get { return null; }
        }
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        [Category("IDS_PARAM_LIKE")]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        public string Like_TableName
        {
            set { }
            get { return null; }
        }
        [Browsable(false)]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        [Category("IDS_PARAM_LIKE")]
        public string Like_ColumnName
        {
            set { }
            get { return null; }
        }
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [Browsable(false)]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [Category("IDS_PARAM_REF")]
        [TypeConverter(typeof(PropertyList))]
        public override string References_Type
        {
            get { return null; }
            set { }
        }
        [Browsable(false)]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [Category("IDS_PARAM_REF")]
        [TypeConverter(typeof(bool))]
        public override bool References_DefaultNull
        {
            set { }
            get { return false; }
        }
        [Browsable(false)]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        public string DefaultValue
        {
            set { }
            get { return null; }
        }
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        [Editor(typeof(int), typeof(int))]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        public override int StartIndex
        {
            set { }
            get { return 0; }
        }
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        public override string TimeQualifier
        {
            set { }
            get { return null; }
        }
        [Browsable(false)]
        [Description("TABCOLS_WGT_Storage_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [DisplayName("TABCOLS_WGT_Storage")]
        public override string Storage
        {
            set { }
            get { return null; }
        }
        [Description("TABCOLS_WGT_Reserve_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_Reserve")]
        [Browsable(false)]
        [Editor(typeof(Int32), typeof(Int32))]
        public override Int32 Reserve
        {
            set { }
            get { return 0; }
        }


        #endregion
        #endregion
    }
    #endregion
}
