using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;
using System.Collections.Generic;
using IBM.Data.Tools.Utilities.Common;
using DbType = IBM.Data.DB2.DB2Type;
using IBM.Data.Tools.Provider.DB2.iSeries;
using IBM.Data.Tools.db2vcmui.gui;



namespace IBM.Data.Tools.Provider.DB2

{
    /// <summary>
    /// Property-grid wrapper over a stored procedure Parameter. Getters and setters pass straight
    /// through to m_sp, so every edit changes the wrapped parameter object itself and never a copy.
    /// </summary>
    public class SPParamPropertiesDB2 : SPParamProperties
    {
        protected IBM.Data.Tools.BravoZa.Parameter m_sp;
        /// <summary>
        /// Static, so the counter behind getANewName is shared by every instance and is never
        /// reset. Generated names keep increasing across all procedures and dialogs.
        /// </summary>
        private static int m_Num = 0;
        public string[] dtypes = IBMDB2DataType.DBTYPE_LIST;
        #region constructors

        /// <summary>
        /// Only wraps an existing parameter and does not call setDefaults, so the parameter's
        /// current type, length and mode are kept as they are.
        /// </summary>
        public SPParamPropertiesDB2(Parameter param)
        {            
            this.m_sp = param;
        }

        /// <summary>
        /// A new parameter starts as VARCHAR with the default VARCHAR length and IN mode.
        /// </summary>
        public SPParamPropertiesDB2(VSConnection vsConn)
            : base(vsConn)
        {
            m_sp = new Parameter(vsConn);
            setDefaults();
        }

        private void setDefaults()
        {
            // DataType must be set before Length. The DataType setter writes through m_sp.Dtype,
            // so the Parameter must already have a Dtype at this point.
            DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            Mode = Parameter.ParamMode.IN.ToString();
        }        
        #endregion

        #region Underlying object retrieval

        [Browsable(false)]        
        public override IParameter ContainedObject
        {
            get { return m_sp; }
            set
            {
                m_sp = (Parameter)value;
            }
        }

        #endregion

        #region Editable attributes
        [Editor(typeof(string), typeof(string))]
        [Description("SPPARAM_WGT_COLUMN_NAME_Desc")]
        [DisplayName("SPPARAM_WGT_COLUMN_NAME")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string Name
        {
            get
            {                
                // Names are shown in user-identifier form, but the setter stores the raw value.
                // Reading a property back may therefore give a different string than the one that
                // was written.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
            }
            set
            {
                m_sp.Name = value;
            }
        }

        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("SPPARAM_WGT_DATA_TYPE_Desc")]
        [DisplayName("SPPARAM_WGT_DATA_TYPE")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string DataType
        {
            get
            {                
                // A parameter with no data type shows as an empty string. The setter has no
                // matching null check and dereferences Dtype directly.
                if (m_sp.Dtype == null)
                {
                    return "";
                }
                else
                {
                    return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.Type);                    
                }
            }
            set
            {
                m_sp.Dtype.Type = value;   
            }
        }

        [Editor(typeof(string), typeof(string))]
        [Description("SPPARAM_WGT_DATA_TYPE_SCHEMA_Desc")]
        [DisplayName("SPPARAM_WGT_DATA_TYPE_SCHEMA")]
        [Category("SPPARAM_WGT_GENERAL")]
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

        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_LENGTH_Desc")]
        [DisplayName("SPPARAM_WGT_LENGTH")]
        [Category("SPPARAM_WGT_GENERAL")]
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

        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_PRECISION_Desc")]
        [DisplayName("SPPARAM_WGT_PRECISION")]
        [Category("SPPARAM_WGT_GENERAL")]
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

        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_SCALE_Desc")]
        [DisplayName("SPPARAM_WGT_SCALE")]
        [Category("SPPARAM_WGT_GENERAL")]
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

        [TypeConverter(typeof(bool))]
        [Description("SPPARAM_WGT_BINARY_DATA_Desc")]
        [DisplayName("SPPARAM_WGT_BINARY_DATA")]
        [Category("SPPARAM_WGT_GENERAL")]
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

        [Browsable(true)]
        [TypeConverter(typeof(PropertyList))]
        [Description("SPPARAM_WGT_UNITS_Desc")]
        [DisplayName("SPPARAM_WGT_UNITS")]
        [Category("SPPARAM_WGT_GENERAL")]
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

        [Browsable(false)]
        [Editor(typeof(string), typeof(string))]
        [Description("SPPARAM_WGT_COMMENT_Desc")]
        [DisplayName("SPPARAM_WGT_COMMENT")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string Comment
        {
            get
            {                
                return (m_sp.Comment);
            }
            set
            {               
                m_sp.Comment = value;
            }
        }
        
        [TypeConverter(typeof(PropertyList))]
        [Description("SPPARAM_WGT_MODE_Desc")]
        [DisplayName("SPPARAM_WGT_MODE")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string Mode
        {
            get
            {
                // The text shown is the enum name, so it matches the literals the setter compares
                // against.
                return m_sp.Mode.ToString();
            }
            set
            {
                // A null value is treated as IN, so clearing the cell in the grid resets the mode
                // instead of throwing.
                if(value == null)
                {
                    value = Parameter.ParamMode.IN.ToString();
                }

                // Surrounding blanks and letter case are ignored. For example, " inout " becomes
                // INOUT.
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
        #endregion


        #region support methods
        [Browsable(false)]
        private string getANewName()
        {
            // Increments before building the name, so the first generated suffix is 1.
            m_Num++;
            return CNLS.loadString("SP_DEFAULT_PARAM_NAME") + m_Num;
        }        

        #endregion

        #region PropertyDescriptors custom List

        /// <summary>
        /// The first branch returns a ListBox, while the mode and units branches return plain
        /// string arrays. Callers must handle both shapes. Property names are compared against the
        /// localized display names, not the member names.
        /// </summary>
        public override object QueryListBox(string whichProp)
        {
            ListBox qListBox = new ListBox();

            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_DATA_TYPE")))
            {
                List<string> l = vsConnInst.GetSupportedDataTypes();
                // Sorts before filtering. Removing items afterwards keeps the remaining list in
                // order.
                l.Sort();
                updateListOfParameterDataTypes(ref l);
                // The filtered list fills the data type drop-down, so a type the server does not
                // support is never offered.
                qListBox.Items.AddRange(l.ToArray());                
                return qListBox;
            }
            else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
            {
                // Entries come from resource strings, while the Mode setter only recognises IN and
                // INOUT. Any other text it receives, such as this in/out label, is stored as OUT
                // unless it reads INOUT after trimming.
                String[] l = {CNLS.loadString("PARAM_TYPE_IN"), CNLS.loadString("PARAM_TYPE_OUT"), CNLS.loadString("PARAM_TYPE_IN_OUT")};
                return l;
            }
            else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_UNITS")))
            {
                String[] l = { CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") };
                return l;
            }
            // Properties not handled here go to the subclass hook. The base hook returns null.
            return CheckWithTheSubClass(whichProp);
        }
        /// <summary>
        /// Mutates the list passed in. Each type name is checked both with and without the space,
        /// because server lists may spell it either way. Only the first spelling found is removed.
        /// </summary>
        private void updateListOfParameterDataTypes(ref List<string> supportedDataTypes)
        {
            if (this.VsConnInst != null)
            {
                if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORT_LONG_VARCHAR))
                {
                    if (supportedDataTypes.Contains("LONGVARCHAR"))
                    {
                        supportedDataTypes.Remove("LONGVARCHAR");
                    }
                    else if(supportedDataTypes.Contains("LONG VARCHAR"))
                    {
                        supportedDataTypes.Remove("LONG VARCHAR");
                    }
                }

                if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORT_LONG_VARGRAPHIC))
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

                if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORT_DATALINK) && supportedDataTypes.Contains("DATALINK"))
                {
                    supportedDataTypes.Remove("DATALINK");
                }

                if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORT_ROWID) && supportedDataTypes.Contains("ROWID"))
                {
                    supportedDataTypes.Remove("ROWID");
                }

                // The condition here is the opposite of the checks above: these types are removed
                // when the server does support streams. Every type of this group found in the list
                // is removed.
                if (this.VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORT_STREAM))
                {
                    if(supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL))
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
        #endregion

        protected override object CheckWithTheSubClass(string whichProp)
        {
            //This method will be overridden by the derived class and make sense only when property is array.
            return null;
        }

        public override void AddPropertyCommands()
        {
            // If any Add throws, the remaining commands, including those added by the subclass,
            // are skipped silently. Commands added before the failure stay in the list.
            try
            {
                PropertyCommands.Add(new PropertyCommand("Name", true, false));
                PropertyCommands.Add(new PropertyCommand("Length", true, false));
                PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                // AllowNulls is registered even though this class declares no such property.
                PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));	
                PropertyCommands.Add( new PropertyCommand("Units", true, false));
                PropertyCommands.Add(new PropertyCommand("Mode", true, false));	
                PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
                // Must run last, so the subclass commands follow the common ones.
                AddSubClassPropertyCommands();
            }
            catch (Exception)
            { // Its okay!
                // just dont add the command to the list
            }

        }
    

        /// <summary>
        /// Hidden from the grid. It always reads null and ignores writes.
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(PropertyList))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        public override string DataTypeStyle
        {
            get
            {
                return null;
            }
            set
            {
                //Value read only;
            }
        }


        #region Like unused by DB2


        /// <summary>
        /// Gets or sets the owner of the table on which the parameter is based upon.
        /// </summary>
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [Browsable(false)]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        public override String Like_OwnerName { get { return null; } set { } }
        
        /// <summary>
        /// Gets or sets the table name on which the parameter is based upon.
        /// </summary>
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Browsable(false)]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        [Category("IDS_PARAM_LIKE")]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        public override String Like_TableName { get { return null; } set { } }

        /// <summary>
        /// Gets or sets the column name on which the parameter is based upon.
        /// </summary>
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        [Browsable(false)]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        public override String Like_ColumnName { get { return null; } set { } }

        /// <summary>
        /// Gets or sets the REF type of the specified parameter.
        /// </summary>
        [TypeConverter(typeof(PropertyList))]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [Category("IDS_PARAM_REF")]
        [Browsable(false)]
        public override String References_Type { get { return null; } set { } }

        /// <summary>
        /// Gets or sets the indicator for setting the parameter to be set to NULL by Default.
        /// </summary>
        [Category("IDS_PARAM_REF")]
        [Browsable(false)]
        [TypeConverter(typeof(bool))]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        public override Boolean References_DefaultNull { get { return false; } set { } }

        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Browsable(false)]
        public override String DefaultValue { get { return null; } set { } }
        #endregion

        /// <summary>
        /// Hidden from the grid. It always reads 0 and discards any value set.
        /// </summary>
        [Editor(typeof(int), typeof(int))]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        public override int StartIndex
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }
        
        [Editor(typeof(string), typeof(string))]
        [Browsable(false)]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override String TimeQualifier { get{ return null; } set {} }
        
        /// <summary>
        /// Gets or sets the storage variable
        /// </summary>
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_Storage_Desc")]
        [DisplayName("TABCOLS_WGT_Storage")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        public override String Storage { get { return null; } set { } }

        /// <summary>
        /// Hidden from the grid. It always reads 0 and discards any value set.
        /// </summary>
        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_Reserve")]
        [Description("TABCOLS_WGT_Reserve_Desc")]
        [Browsable(false)]
        [Editor(typeof(int), typeof(int))]
        public override int Reserve
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

    }
}
