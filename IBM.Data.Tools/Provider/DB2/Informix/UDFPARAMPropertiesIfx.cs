using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class UDFPARAMPropertiesIfx : UDFParamProperties
    {
        /////////////////////////////////////////////////////////////////////////
        //                                DATA
        /////////////////////////////////////////////////////////////////////////
        protected IBM.Data.Tools.BravoZa.Parameter m_sp;
        /// <summary>
        /// Static, so the counter is shared across all instances and keeps rising for the life of
        /// the process; names are not reused after a parameter is removed.
        /// </summary>
        private static int m_Num;

        /////////////////////////////////////////////////////////////////////////
        //                            INITIALIZATION
        /////////////////////////////////////////////////////////////////////////

        public UDFPARAMPropertiesIfx(VSConnection vsConn) : base(vsConn)
        {
            m_sp = new Parameter(vsConn, true);
            setDefaults();
            Mode = Parameter.ParamMode.IN.ToString();
        }

        /// <summary>
        /// Wraps an existing parameter without applying defaults, so its current type, length and
        /// mode are kept.
        /// </summary>
        public UDFPARAMPropertiesIfx(Parameter param)
            : base(param)
        {
            m_sp = param;
        }

        private void setDefaults()
        {
            // The DataType setter writes through m_sp.Dtype, so the new Parameter must already
            // have a non-null Dtype here.
            DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            Mode = Parameter.ParamMode.IN.ToString();
        }


        /////////////////////////////////////////////////////////////////////////
        //                           PROPERTIES
        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Common Interface
        /// </summary>
        [Browsable(false)]
        public override IParameter ContainedObject
        {
            get { return m_sp; }
            // The cast throws InvalidCastException for an IParameter that is not an IBM Parameter.
            set
            {
                m_sp = (IBM.Data.Tools.BravoZa.Parameter)value;
            }
        }

        [Description("UDFPARAM_WGT_COLUMN_NAME_Desc")]
        [DisplayName("UDFPARAM_WGT_COLUMN_NAME")]
        [Category("UDFPARAM_WGT_GENERAL")]
        [Editor(typeof(String), typeof(String))]
        public override string Name
        {
            get
            {
                // Identifier properties are shown formatted for users but stored as typed; the
                // value read back can differ from the value written.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
            }
            set
            {
                m_sp.Name = value;
            }
        }

        /// <summary>
        /// The data type name (e.g. varchar)
        /// </summary>
        [Category("UDFPARAM_WGT_GENERAL")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("UDFPARAM_WGT_DATA_TYPE_Desc")]
        [DisplayName("UDFPARAM_WGT_DATA_TYPE")]
        public override string DataType
        {
            // An empty string is shown when the parameter has no data type object; the setter does
            // not make this check and needs Dtype to be set.
            get
            {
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

        [Editor(typeof(String), typeof(String))]
        [Category("UDFPARAM_WGT_GENERAL")]
        [Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc")]
        [DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA")]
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
        /// The length of the data type
        /// </summary>
        [Category("UDFPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("UDFPARAM_WGT_LENGTH_Desc")]
        [DisplayName("UDFPARAM_WGT_LENGTH")]
        public override int Length
        {
            get
            {
                return m_sp.Length;
            }
            set
            {
                m_sp.Length = value;
            }
        }

        /// <summary>
        /// The precision of the data type
        /// </summary>
        [Category("UDFPARAM_WGT_GENERAL")]
        [DisplayName("UDFPARAM_WGT_PRECISION")]
        [Editor(typeof(int), typeof(int))]
        [Description("UDFPARAM_WGT_PRECISION_Desc")]
        public override int Precision
        {
            get
            {
                return m_sp.Precision;
            }
            set
            {
                m_sp.Precision = value;
            }
        }

        /// <summary>
        /// The scale of the data type
        /// </summary>
        [Editor(typeof(int), typeof(int))]
        [DisplayName("UDFPARAM_WGT_SCALE")]
        [Category("UDFPARAM_WGT_GENERAL")]
        [Description("UDFPARAM_WGT_SCALE_Desc")]
        public override int Scale
        {
            get
            {
                return m_sp.Scale;
            }
            set
            {
                m_sp.Scale = value;
            }
        }

        /// <summary>
        /// Media property to hold binary data.
        /// </summary>
        [DisplayName("UDFPARAM_WGT_BINARY_DATA")]
        [Description("UDFPARAM_WGT_BINARY_DATA_Desc")]
        [Browsable(false)]
        [Category("UDFPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(bool))]
        public override bool IsBinaryData
        {
            get
            {
                return m_sp.IsBinaryData;
            }
            set
            {
                m_sp.IsBinaryData = value;
            }
        }

        /// <summary>
        /// The units of the length.
        /// </summary>
        [Browsable(false)]
        [Category("UDFPARAM_WGT_GENERAL")]
        [TypeConverterAttribute(typeof(PropertyList))]
        [Description("UDFPARAM_WGT_UNITS_Desc")]
        [DisplayName("UDFPARAM_WGT_UNITS")]
        public override string Units
        {
            get
            {
                return m_sp.Units;
            }
            set
            {
                m_sp.Units = value;
            }
        }

        /// <summary>
        /// Description for the column.  This will be inserted as a comment in the 
        /// generated syntax.
        /// </summary>
        [Browsable(false)]
        [Editor(typeof(String), typeof(String))]
        [Category("UDFPARAM_WGT_GENERAL")]
        [Description("UDFPARAM_WGT_COMMENT_Desc")]
        [DisplayName("UDFPARAM_WGT_COMMENT")]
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

        [Browsable(false)]
        private String getANewName()
        {
            // Each call advances the shared counter first, so the first name ends in 1 and the
            // next in 2.
            m_Num += 1;
            return CNLS.loadString("SP_DEFAULT_PARAM_NAME") + m_Num;
        }
        /// <summary>
        /// Type property.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverterAttribute(typeof(PropertyList))]
        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        public override string DataTypeStyle
        {
            get
            {
                return m_sp.DataTypeStyle;
            }
            set
            {
                m_sp.DataTypeStyle = value;
            }
        }

        /// <summary>
        /// Like Owner property.
        /// </summary>
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        [Category("IDS_PARAM_LIKE")]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        public override string Like_OwnerName
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Like_OwnerName);
            }
            set
            {
                m_sp.Like_OwnerName = value;
            }
        }

        /// <summary>
        /// Like_TableName property.
        /// </summary>
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        [Category("IDS_PARAM_LIKE")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        public override string Like_TableName
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Like_TableName);
            }
            set
            {
                m_sp.Like_TableName = value;
            }
        }

        /// <summary>
        /// Column Name property.
        /// </summary>
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        public override string Like_ColumnName
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Like_ColumnName);
            }
            set
            {
                m_sp.Like_ColumnName = value;
            }
        }

        /// <summary>
        /// References Type property.
        /// </summary>
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [Category("IDS_PARAM_REF")]
        [TypeConverter(typeof(PropertyList))]
        public override string References_Type
        {
            get
            {
                return m_sp.References_Type;
            }
            set
            {
                m_sp.References_Type = value;
            }
        }

        /// <summary>
        /// References Default to null property.  True if the
        /// new column will default to null instead of 0
        /// when changing the references type
        /// </summary>
        [Category("IDS_PARAM_REF")]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [TypeConverter(typeof(bool))]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        public override bool References_DefaultNull
        {
            get
            {
                return m_sp.References_DefaultNull;
            }
            set
            {
                m_sp.References_DefaultNull = value;
            }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        [Editor(typeof(String), typeof(String))]
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        public override string DefaultValue
        {
            get
            {
                return m_sp.DefaultValue;
            }
            set
            {
                m_sp.DefaultValue = value;
            }
        }

        [DisplayName("TABCOLS_WGT_START_INDEX")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        [Editor(typeof(int), typeof(int))]
        public override int StartIndex
        {
            get
            {
                return m_sp.StartIndex;
            }
            set
            {
                m_sp.StartIndex = value;
            }
        }

        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        [Editor(typeof(String), typeof(String))]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string TimeQualifier
        {
            get
            {
                return m_sp.TimeQualifier;
            }
            set
            {
                m_sp.TimeQualifier = value;
            }
        }

        [DisplayName("TABCOLS_WGT_Storage")]
        [Editor(typeof(String), typeof(String))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("TABCOLS_WGT_Storage_Desc")]
        public override string Storage
        {
            get
            {
                return m_sp.Storage;
            }
            set
            {
                m_sp.Storage = value;
            }
        }

        /// <summary>
        /// Reserve property.
        /// </summary>
        [Editor(typeof(int), typeof(int))]
        public override int Reserve
        {
            get
            {
                return m_sp.Reserve;
            }
            set
            {
                m_sp.Reserve = value;
            }
        }

        [Browsable(true)]
        [Description("SPPARAM_WGT_MODE_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("SPPARAM_WGT_MODE")]
        [TypeConverterAttribute(typeof(PropertyList))]
        public override string Mode
        {
            get
            {
                // This returns the enum name (IN, OUT or INOUT), which the setter reads back.
                return m_sp.Mode.ToString();
            }
            // Matching ignores case and surrounding spaces, so " inout " selects INOUT. Any text
            // that is neither IN nor INOUT, including an empty string, sets OUT.
            set
            {
                // Just in case this is null. Default to IN.
                if (value == null)
                {
                    value = Parameter.ParamMode.IN.ToString();
                }

                // Convert the string value to an enum
                value = value.Trim().ToUpperInvariant();
                if (value.Equals("IN"))
                {
                    m_sp.Mode = Parameter.ParamMode.IN;
                }
                else if (value.Equals("INOUT"))
                {
                    m_sp.Mode = Parameter.ParamMode.INOUT;
                }
                else
                {
                    m_sp.Mode = Parameter.ParamMode.OUT;
                }
            }
        }

        /////////////////////////////////////////////////////////////////////////
        //                          CUSTOM METHODS
        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Procedures support.
        /// When a property has a list of "answers" to choose from this method
        /// will return a list of the choices.
        /// </summary>
        /// <param name="whichProp">NLS string about which attribute we want a list box for (data type, length, etc.)
        /// </param>
        /// <returns>ListBox that should appear in the property window.</returns>
        public override object QueryListBox(string whichProp)
        {
            ListBox retVal = new ListBox();
            // Each branch matches the localized display name, so whichProp must be the string CNLS
            // returns for the current UI language. A null whichProp throws here before any branch
            // is tried.
            if (whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_DATA_TYPE")))
            {
                List<string> dataTypes = vsConnInst.GetSupportedDataTypes();
                dataTypes.Sort();
                // Filtering runs after the sort; List.Remove keeps the order of the remaining
                // items, so the pick list stays alphabetical.
                updateListOfParameterDataTypes(ref dataTypes);
                retVal.Items.AddRange(dataTypes.ToArray());
                return retVal;
            }
            if (whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_UNITS")))
            {
                // Units, mode, reference type and data type style are returned as plain string
                // arrays, while the other branches return a ListBox; callers must handle both
                // shapes.
                string[] units = { CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") };
                return units;
            }
            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
            {
                string[] paramType = { CNLS.loadString("PARAM_TYPE_IN"), CNLS.loadString("PARAM_TYPE_OUT"), CNLS.loadString("PARAM_TYPE_IN_OUT") };
                return paramType;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_REF_TYPE")))
            {
                string[] refType = { CNLS.loadString("IDS_PARAM_REF_TEXT"), CNLS.loadString("IDS_PARAM_REF_BYTE") };
                return refType;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE")))
            {
                string[] refType = { CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"), CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF") };
                return refType;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_OWNER")))
            {
                ListBox retVal2 = new ListBox();
                retVal2.Items.AddRange(populateTblOwner());
                return retVal2;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_TABLE")))
            {
                ListBox retVal3 = new ListBox();
                // Table choices depend on the LIKE owner already set, and column choices on owner
                // and table; an empty owner or table yields an empty list.
                retVal3.Items.AddRange(populateTblName(m_sp.Like_OwnerName));
                return retVal3;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_COL")))
            {
                ListBox retVal4 = new ListBox();
                retVal4.Items.AddRange(populateTblColName(m_sp.Like_OwnerName, m_sp.Like_TableName));
                return retVal4;
            }
            // Properties not handled here are passed on to the subclass hook.
            return CheckWithTheSubClass(whichProp);
        }

        /// <summary>
        /// Removes data types the connected server cannot create, in place. Each LONG pair is
        /// checked as "LONGVARCHAR" then "LONG VARCHAR" (and likewise for VARGRAPHIC), and only the
        /// first spelling found is removed, so a list holding both spellings keeps the second. With
        /// no connection the list is returned unchanged.
        /// </summary>
        private void updateListOfParameterDataTypes(ref List<string> supportedDataTypes)
        {
            if (VsConnInst != null)
            {
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.FEATURE_CREATE_LONG))
                {
                    if (supportedDataTypes.Contains("LONGVARCHAR"))
                    {
                        supportedDataTypes.Remove("LONGVARCHAR");
                    }
                    else if (supportedDataTypes.Contains("LONG VARCHAR"))
                    {
                        supportedDataTypes.Remove("LONG VARCHAR");
                    }
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.FEATURE_CREATE_LONGVARGRAPHIC))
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
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.FEATURE_CREATE_DATALINK))
                {
                    if (supportedDataTypes.Contains("DATALINK")) supportedDataTypes.Remove("DATALINK");
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.FEATURE_CREATE_ROWID))
                {
                    if (supportedDataTypes.Contains("ROWID")) supportedDataTypes.Remove("ROWID");
                }
                // This block runs when the feature IS supported, unlike the checks above; the
                // serial, text, byte, CLOB and BLOB types are dropped only on servers that report
                // FEATURE_N_DATA_TYPES.
                if (VsConnInst.IsFeatureSupported(ProviderFeature.FEATURE_N_DATA_TYPES))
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
        /// Adds the commands for this class.
        /// </summary>
        protected override void AddSubClassPropertyCommands()
        {
            // Each property this sheet exposes is registered by its exact property name; a renamed
            // property must be renamed here too.
            this.PropertyCommands.Add(new PropertyCommand("Name", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Length", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
            this.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
            this.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
            this.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Units", true, false));
            this.PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Mode", true, false));
            this.PropertyCommands.Add(new PropertyCommand("StartIndex", true, false));
            this.PropertyCommands.Add(new PropertyCommand("TimeQualifier", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Storage", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Reserve", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Like_OwnerName", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Like_TableName", true, false));
            this.PropertyCommands.Add(new PropertyCommand("Like_ColumnName", true, false));
            this.PropertyCommands.Add(new PropertyCommand("References_Type", true, false));
            this.PropertyCommands.Add(new PropertyCommand("References_DefaultNull", true, false));
            this.PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
        }

        #region "Support for PropertyForLike.cs"

        /// <summary>
        /// Returns a list of owners.
        /// </summary>
        public String[] populateTblOwner()
        {
            // Returns an empty array rather than null when there is no connection or no schemas,
            // so callers can pass the result to AddRange directly.
            if (vsConnInst != null)
            {
                ArrayList listOfSchemas;
                UIUtilities.GetListOfSchemas(vsConnInst.DataConn, out listOfSchemas);
                if (listOfSchemas != null && listOfSchemas.Count > 0)
                {
                    int i = 0;
                    string[] retVal = new string[listOfSchemas.Count];
                    foreach (string schema in listOfSchemas)
                    {
                        retVal[i] = schema;
                        i++;
                    }
                    return retVal;
                }
            }
            return new string[] { };
        }

        /// <summary>
        /// Return a list of tables.
        /// </summary>
        public String[] populateTblName(String owner)
        {
            // The owner is trimmed and formatted before lookup; a null or blank owner returns an
            // empty array without touching the connection.
            if (owner != null && owner.Trim().Length > 0)
            {
                owner = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(owner.Trim());
            }
            else
            {
                return new string [] {};
            }
            SchemaObject schemaObj = new SchemaObject(owner);

            // A new SchemaObject is built on each call, so the tables are loaded from the
            // connection whenever the list comes back null or empty.
            if(schemaObj.ListOfTables == null || schemaObj.ListOfTables.Count == 0)
            {
                schemaObj.VSLoadTheTables(vsConnInst);
            }

            if (schemaObj.ListOfTables != null && schemaObj.ListOfTables.Count > 0)
            {
                string[] tblNames = new string[schemaObj.ListOfTables.Count];
                TableObject tblObj;  

                for (int idx = 0; idx < schemaObj.ListOfTables.Count; idx++)
                {
                    tblObj = (TableObject)schemaObj.ListOfTables.GetByIndex(idx);
                    tblNames[idx] = tblObj.Name;
                }
                return tblNames;

            }
            return new string[] { };
        }


        /// <summary>
        /// Return a list of column names.
        /// </summary>
        public String[] populateTblColName(String owner, String table)
        {
            // Both owner and table must be non-blank; otherwise the result is empty and nothing is
            // loaded.
            if (owner != null && owner.Trim().Length > 0 &&
                table != null && table.Trim().Length > 0)
            {
                owner = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(owner.Trim());
                table = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(table.Trim());
            }
            else
            {
                return new string[] { };
            }

            SchemaObject schemaObj = new SchemaObject(owner);

            if (schemaObj.ListOfTables == null || schemaObj.ListOfTables.Count == 0)
            {
                schemaObj.VSLoadTheTables(vsConnInst);
            }
            TableObject tblObj;
            bool foundTable = false;
            if (schemaObj.ListOfTables != null && schemaObj.ListOfTables.Count > 0)
            {
                for (int idx = 0; idx < schemaObj.ListOfTables.Count && foundTable == false; idx++)
                {
                    tblObj = (TableObject)schemaObj.ListOfTables.GetByIndex(idx);
                    // The comparison is case sensitive against the formatted table name, so the
                    // name must match the formatting the loaded TableObject uses.
                    if (tblObj.Name.Equals(table))
                    {
                        string[] colNames = new string[tblObj.Columns.Count];
                        for (int colIdx = 0; colIdx < tblObj.Columns.Count; colIdx++)
                        {
                            // Each column entry is cast to string; a column list holding other
                            // objects would throw here.
                            colNames[colIdx] = (string)tblObj.Columns.GetByIndex(colIdx);
                        }
                        foundTable = true;
                        return colNames;
                    }
                }
            }

            return new string[] { };
        }

        #endregion
    }
}
