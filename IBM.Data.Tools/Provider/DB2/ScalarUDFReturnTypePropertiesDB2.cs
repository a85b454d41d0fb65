using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Windows.Forms;
using Microsoft.Win32;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.Provider.DB2
{
    public class ScalarUDFReturnTypePropertiesDB2 : UDFReturnTypeProperties
    {
        /// <summary>
        /// Contained object
        /// </summary>
        protected Parameter m_sp;

        /// <summary>
        /// This is a public field holding the shared DB2 type list. QueryListBox does not use it,
        /// since it builds the drop-down from the connection's supported types instead.
        /// </summary>
        public String[] dtypes = IBMDB2DataType.DBTYPE_LIST;

        /// <summary>
        /// This constructor keeps whatever type and length the given parameter already has, and
        /// setDefaults is not called. Passing null leaves m_sp null, and every accessor below would
        /// then throw.
        /// </summary>
        public ScalarUDFReturnTypePropertiesDB2(Parameter param)
        {
            m_sp = param;
        }

        public ScalarUDFReturnTypePropertiesDB2(VSConnection vsConn) :
            base(vsConn)
        {
            // The parameter must exist before setDefaults runs, because the DataType and Length
            // setters write straight through to m_sp.
            m_sp = new Parameter(vsConn, false);
            setDefaults();
        }


        /// <summary>
        /// InitializeProperties.
        /// </summary>
        /// <param name="lst"></param>
        public void initializeProperties(SortedList lst)
        {
            // Values are read by the integer keys 1 to 5, and key 0 is never used. A missing key
            // or a null value throws NullReferenceException on ToString. A non-numeric length,
            // precision or scale makes Convert.ToInt32 throw FormatException. Assignments already
            // made before the failing one stay applied.
            this.DataType = lst[1].ToString();
            this.Length = Convert.ToInt32(lst[2].ToString());
            this.Precision = Convert.ToInt32(lst[3].ToString());
            this.Scale = Convert.ToInt32(lst[4].ToString());
            this.Units = lst[5].ToString();
        }

        private void setDefaults()
        {
            // The type is set before the length, so the default length applies to a VARCHAR return
            // type. This assumes the new Parameter already carries a Dtype, since the DataType
            // setter does not check for null.
            DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
        }


        #region Accessor

        /// <summary>
        /// Gets or sets the ContainedObject 
        /// </summary>
        [Browsable(false)]
        public override IParameter ContainedObject
        {
            get
            {
                return m_sp;
            }

            set
            {
                // Any IParameter that is not a Parameter causes an InvalidCastException here.
                m_sp = (Parameter)value;
            }
        }

        /// <summary> 
        /// Get or set the routine parameter data type 
        /// </summary>
        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_Desc")]
        public override string DataType
        {

            // A parameter without a Dtype shows an empty string in the grid instead of throwing.
            get
            {
                // Defect 28661
                // Fix - check to see if we even have a Data Type Set Yet...
                if (m_sp.Dtype == null)
                {
                    return "";
                }

                // The stored type name is passed through the identifier formatter for display. The
                // setter stores the value exactly as given, so what is read back can differ from
                // what was written.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.Type);
                // End Defect 28661
            }
            set
            {
                // Unlike the getter, this does not guard against a null Dtype, so a value can only
                // be set once a Dtype object exists.
                m_sp.Dtype.Type = value;
            }
        }

        [Editor(typeof(string), typeof(string))]
        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA_Desc")]
        public override string DataTypeSchema
        {

            get
            {
                // The schema is formatted for display only. The raw value passes through on set.
                return SQLIdentifierFormatter.FormatUserIdentifier(this.m_sp.DataTypeSchema);
            }
            set
            {
                m_sp.DataTypeSchema = value;
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_LENGTH")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_LENGTH_Desc")]
        [Editor(typeof(Int32), typeof(Int32))]
        public override int Length
        {
            get
            {
                return this.m_sp.Length;
            }
            set
            {
                this.m_sp.Length = value;
            }
        }


        [Editor(typeof(Int32), typeof(Int32))]
        [DisplayName("UDFRTNTYPE_WGT_PRECISION")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_PRECISION_Desc")]
        public override int Precision
        {
            get
            {
                return this.m_sp.Precision;
            }
            set
            {
                this.m_sp.Precision = value;
            }
        }

        [DisplayName("UDFRTNTYPE_WGT_SCALE")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(Int32), typeof(Int32))]
        [Description("UDFRTNTYPE_WGT_SCALE_Desc")]
        public override int Scale
        {
            get
            {
                return this.m_sp.Scale;
            }
            set
            {
                this.m_sp.Scale = value;
            }
        }


        [TypeConverter(typeof(Boolean))]
        [Description("UDFRTNTYPE_WGT_BINARY_DATA_Desc")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [DisplayName("UDFRTNTYPE_WGT_BINARY_DATA")]
        public override bool IsBinaryData
        {
            get
            {
                return this.m_sp.IsBinaryData;
            }
            set
            {
                this.m_sp.IsBinaryData = value;
            }
        }

        /// <summary>
        /// Offered through the units list built in QueryListBox.
        /// </summary>
        [DisplayName("UDFRTNTYPE_WGT_UNITS")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_UNITS_Desc")]
        [TypeConverter(typeof(PropertyList))]
        [Browsable(true)]
        public override string Units
        {
            get
            {
                return this.m_sp.Units;
            }
            set
            {
                this.m_sp.Units = value;
            }
        }
        #endregion

        /// <summary>
        /// Kept out of the grid, but reads and writes still go through to the contained parameter.
        /// On read, the name is formatted as a user identifier.
        /// </summary>
        [DisplayName("UDFRTNTYPE_WGT_COLUMN_NAME")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Browsable(false)]
        [Description("UDFRTNTYPE_WGT_COLUMN_NAME_Desc")]
        [Editor(typeof(string), typeof(string))]
        public override string Name
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(this.m_sp.Name);
            }
            set
            {
                m_sp.Name = value;
            }
        }

        /// <summary>
        /// Hidden from the grid, but the comment is still stored on the contained parameter exactly
        /// as given.
        /// </summary>
        [Browsable(false)]
        [Description("UDFRTNTYPE_WGT_COMMENT_Desc")]
        [Editor(typeof(string), typeof(string))]
        [DisplayName("UDFRTNTYPE_WGT_COMMENT")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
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

        #region QueryListBox

        /// <summary>
        /// Query the possible value of a specified drop down list.
        /// </summary>
        /// <param name="whichProp">Which Property is being queried</param>
        /// <returns>the possible value of this dropdown list</returns>
        public override System.Object QueryListBox(string whichProp)
        {
            // The property name arrives as the localized display name, so it is compared against
            // the same resource string used in the DisplayName attribute. Renaming that resource
            // key changes both sides together; hard-coding a literal here would break the match in
            // other languages.
            if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_DATA_TYPE")))
            {
                // Defect 32791 - Use Provider dependent list of data types
                ListBox lb = new ListBox();
                // The list is sorted before filtering, so the drop-down shows the remaining types
                // in alphabetical order. List.Remove keeps the order of the other items.
                List<string> tmp = vsConnInst.GetSupportedDataTypes();
                tmp.Sort();

                // Filtering acts on the same list instance that the connection returned, and that
                // list then fills the list box.
                updateListOfParameterDataTypes(ref tmp);
                lb.Items.AddRange(tmp.ToArray());
                return lb;
                // End Defect 32791.
            }
            else if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_UNITS")))
            {
                // The choices are localized strings in a fixed order: bytes, then megabytes, then
                // gigabytes. The stored Units value is whatever text is picked, so it depends on
                // the current language resources.
                String[] units = { CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") };
                return units;
            }
            else
            {
                // Any other property falls through to the subclass hook, which returns null in
                // this class. That means only data type and units offer a list here.
                return CheckWithTheSubClass(whichProp);
            }
        }

        /// <summary>
        /// Remove the Support of Long varchar, long vargraphic, Datalink and rowid
        /// Data types if the server doesn't support them, and of the types listed as
        /// not supported by the provider.
        /// </summary>
        /// <param name="supportedDataTypes"> colleciton of current provider supported 
        /// data types.
        /// </param>
        private void updateListOfParameterDataTypes(
                ref List<string> supportedDataTypes)
        {
            // With no connection instance, nothing is removed and the provider list is shown as
            // returned.
            if (VsConnInst != null)
            {
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LongVarchar))
                {
                    // The type may be spelled with or without the inner space, so both spellings
                    // are checked. Only the first spelling found is removed. A list holding both
                    // spellings would keep the second one.
                    if (supportedDataTypes.Contains("LONGVARCHAR"))
                        supportedDataTypes.Remove("LONGVARCHAR");
                    else if (supportedDataTypes.Contains("LONG VARCHAR"))
                        supportedDataTypes.Remove("LONG VARCHAR");
                }

                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LongVarGraphic))
                {
                    if (supportedDataTypes.Contains("LONGVARGRAPHIC"))
                        supportedDataTypes.Remove("LONGVARGRAPHIC");
                    else if (supportedDataTypes.Contains("LONG VARGRAPHIC"))
                        supportedDataTypes.Remove("LONG VARGRAPHIC");
                }


                // Check for availability of data link.
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.Datalink) &&
                    supportedDataTypes.Contains("DATALINK"))
                    supportedDataTypes.Remove("DATALINK");

                // Check for availability of rowid.
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.RowID) &&
                    supportedDataTypes.Contains("ROWID"))
                    supportedDataTypes.Remove("ROWID");

                // When this feature flag reports true, the listed types are taken out of the list.
                // It works as an exclusion switch, not as a capability.
                if (VsConnInst.IsFeatureSupported(ProviderFeature.NotSupportSqlTypes))
                {
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL))
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL);

                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL8))
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL8);

                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_TEXT))
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_TEXT);

                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BYTE))
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_BYTE);

                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_CLOB))
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_CLOB);

                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BLOB))
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_BLOB);
                }
            }

        }
        #endregion

        /// <summary>
        /// Returning null tells the caller there is no drop-down list for that property.
        /// </summary>
        protected override object CheckWithTheSubClass(string whichProp)
        {
            return null;
        }

        public override void AddPropertyCommands()
        {

            // Each command is added in turn. If one Add or the subclass hook throws, the commands
            // already added stay and the exception is discarded, so the set of commands can end up
            // partial without any sign of it.
            try
            {
                PropertyCommands.Add(new PropertyCommand("Length", true, false));
                PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                PropertyCommands.Add(new PropertyCommand("Units", true, false));
                // Subclass commands are added last, after all the base commands.
                AddSubClassPropertyCommands();
            }
            catch (Exception)
            { }
        }

        #region Overrides...


        /// <summary>
        /// This property belongs to parameters only. It stays hidden, always reads null and ignores
        /// any value set.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        [TypeConverter(typeof(PropertyList))]
        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        public override string DataTypeStyle
        {
            get
            {
                return null;
            }
            set
            { }
        }

        #endregion



        #region Overrides...

        /// <summary>
        /// Hidden from the grid. It always returns null and discards what is assigned.
        /// </summary>
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        [Category("IDS_PARAM_LIKE")]
        // Defect 18341: Make it not visible as we are not yet implementing this..
        [Browsable(false)]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public string Like_OwnerName
        {
            get
            {
                return null;
            }
            set
            { ; }
        }

        /// <summary>
        /// Hidden from the grid. It always returns null and discards what is assigned.
        /// </summary>
        [Browsable(false)]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public string Like_TableName
        {
            get
            {
                return null;
            }
            set
            { ; }
        }

        /// <summary>
        /// Hidden from the grid. It always returns null and discards what is assigned.
        /// </summary>
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public string Like_ColumnName
        {
            get
            {
                return null;
            }
            set
            { ; }
        }

        /// <summary>
        /// Reference settings do not apply to a scalar return type. It always reads null, and
        /// writes are ignored.
        /// </summary>
        [Browsable(false)]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [Category("IDS_PARAM_REF")]
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [TypeConverter(typeof(PropertyList))]
        public override string References_Type
        {
            get
            {
                return null;
            }
            set
            { ; }
        }


        /// <summary>
        /// It always reads false, and writes are ignored.
        /// </summary>
        [TypeConverter(typeof(Boolean))]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [Browsable(false)]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        [Category("IDS_PARAM_REF")]
        public override Boolean References_DefaultNull
        {
            get
            {
                return false;
            }
            set
            { ; }
        }

        /// <summary>
        /// A return type has no default value. It always reads null, and writes are ignored.
        /// </summary>
        [Editor(typeof(string), typeof(string))]
        [Browsable(false)]
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        [Category("SPPARAM_WGT_GENERAL")]
        public string DefaultValue
        {
            get
            {
                return null;
            }
            set
            { ; }
        }

        /// <summary>
        /// Column-only settings follow. Each is hidden, returns a fixed value (0 or null) and drops
        /// writes.
        /// </summary>
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        [Editor(typeof(Int32), typeof(Int32))]
        public override int StartIndex
        {
            get
            {
                return 0;
            }
            set
            { ; }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        [Browsable(false)]
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        [Editor(typeof(string), typeof(string))]
        public override string TimeQualifier
        {
            get
            {
                return null;
            }
            set
            { ; }
        }

        [Description("TABCOLS_WGT_Storage_Desc")]
        [DisplayName("TABCOLS_WGT_Storage")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Browsable(false)]

        public override string Storage
        {
            get
            {
                return null;
            }
            set
            { ; }
        }

        [DisplayName("TABCOLS_WGT_Reserve")]
        [Description("TABCOLS_WGT_Reserve_Desc")]
        [Editor(typeof(Int32), typeof(Int32))]
        [Browsable(false)]
        [Category("SPPARAM_WGT_GENERAL")]
        public override int Reserve
        {
            get
            {
                return 0;
            }
            set
            { ; }
        }

        #endregion
    }
}
