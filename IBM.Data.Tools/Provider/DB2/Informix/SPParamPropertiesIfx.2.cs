/*
 * Wraps one SPParam so a Windows Forms property grid can show and edit an Informix
 * stored-procedure parameter. Each property reads or writes m_sp directly, formatting identifiers
 * for display on the way out and storing raw values on the way in. QueryListBox supplies drop-down
 * choices by matching the requested property's localized display name. For the LIKE group it reads
 * the owner and table already stored in m_sp, so the owner must be chosen before tables can be
 * listed, and both before columns. Schema, table and column lists come from the connection held by
 * the base class and are always arrays, empty rather than null when nothing is found.
 * AddPropertyCommands registers the editable property names with the base class by string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using System.Windows.Forms;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using System.Drawing.Design;
using IBM.Data.Tools.db2vcmui.nongui.utilities;


namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class SPParamPropertiesIfx : SPParamProperties
    {
        /// <summary>
        /// Static, so one counter is shared by every instance in the process and is only ever
        /// incremented; generated names keep counting up across all parameters.
        /// </summary>
        private static int paramNameCounter;
        public string[] dtypes = DataTypes.IBM_DATA_TYPES;        

        /// <summary>
        /// The parameter being edited; every property below dereferences it, so it must be assigned
        /// before any property is read or written.
        /// </summary>
        protected SPParam m_sp;
        /// <summary>
        /// Wraps an existing parameter as it is: unlike the connection constructor it applies no
        /// defaults, so the parameter's current type, length and mode are kept.
        /// </summary>
        public SPParamPropertiesIfx(SPParam param)
        {
            m_sp = param;
        }

        public SPParamPropertiesIfx(VSConnection vsConn) : base(vsConn)
        {            
            // m_sp has to be assigned before InitializeComponent runs, because the defaults go
            // through setters that dereference it.
            m_sp = new SPParam(vsConn);
            InitializeComponent();
        }
        /// <summary>
        /// Applies new-parameter defaults through the public setters rather than fields, so they
        /// reach m_sp and its data column: VARCHAR type, the default VARCHAR length and IN mode.
        /// </summary>
        void InitializeComponent() 
        {
            this.DataType = VSDataType.SQL_TYPE_VARCHAR;
            this.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            this.Mode = SPParam.ParamMode.IN.ToString();
        }

        /// <summary>
        /// Returns the contained object of this class, which should be an instance of SPParam
        /// </summary>
        [Browsable(false)]
        public override IParameter ContainedObject
        {
            get { return this.m_sp; }
            // The cast means assigning any IParameter that is not an SPParam throws
            // InvalidCastException and leaves m_sp unchanged.
            set { this.m_sp = (SPParam)value; }
        }

        /// <summary>
        /// Name of the parameter        
        /// </summary>
        [Editor(typeof(string), typeof(string))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("SPPARAM_WGT_COLUMN_NAME_Desc")]
        [DisplayName("SPPARAM_WGT_COLUMN_NAME")]
        public override string Name
        {
            get
            {
                // Formatted for display only; the setter stores the value as typed, so a read
                // after a write can differ from the text that was written.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
            }
            set
            {
                m_sp.Name = value;
            }
        }

        /// <summary>
        /// Gets / Sets the datatype. The value has to be one of the native Informix types
        /// </summary>        
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("SPPARAM_WGT_DATA_TYPE_Desc")]
        [DisplayName("SPPARAM_WGT_DATA_TYPE")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        public override string DataType
        {
            get
            {
                // A parameter with no data column shows an empty type instead of failing.
                if (m_sp.dataColumn == null)
                    return "";
                // The type is held on m_sp's data column rather than on m_sp itself, and is
                // formatted like the other identifiers before display.
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.dataColumn.ColDataType());
            }
            set
            {
                m_sp.dataColumn.ColDataType(value);
            }
        }

        /// <summary>
        /// Gets / Sets the DataTypeSchema. This is used for UDT understanding
        /// Echos the DataTypeSchema property on the underlying DataColumn object
        /// </summary> 
        [Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc")]
        [DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA")]
        [Editor(typeof(string), typeof(string))]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string DataTypeSchema
        {
            get
            {
                // Formatted on read and stored raw on write, the same pattern as Name.
                return SQLIdentifierFormatter.FormatUserIdentifier(this.m_sp.DataTypeSchema);
            }
            set
            {
                m_sp.DataTypeSchema = value;
            }
        }

        /// <summary>
        /// Gets / Sets the Length.
        /// Echos the Length property on the underlying DataColumn object
        /// </summary> 
        /// <remarks>
        /// Caveat: m_sp.Length is not same as m_sp.dataColumn.Length().
        /// The m_sp.Length() truly corresponds to the Length of the native Informix parameter.
        /// </remarks>
        [Description("SPPARAM_WGT_LENGTH_Desc")]
        [Editor(typeof(int), typeof(int))]
        [DisplayName("SPPARAM_WGT_LENGTH")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override int Length
        {
            get
            {
                return m_sp.Length();
            }
            set
            {
                m_sp.Length(value);
            }
        }

        /// <summary>
        /// Gets / Sets the Precision.
        /// Echos the Precision property on the underlying DataColumn object
        /// </summary> 
        [DisplayName("SPPARAM_WGT_PRECISION")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_PRECISION_Desc")]
        public override int Precision
        {
            get
            {
                return this.m_sp.Precision();
            }
            set
            {
                this.m_sp.Precision(value);
            }
        }

        /// <summary>
        /// Gets / Sets the Scale.
        /// Echos the Scale property on the underlying DataColumn object
        /// </summary> 
        [Editor(typeof(int), typeof(int))]
        [Description("SPPARAM_WGT_SCALE_Desc")]
        [DisplayName("SPPARAM_WGT_SCALE")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override int Scale
        {
            get
            {
                return m_sp.Scale();
            }
            set
            {
                m_sp.Scale(value);
            }
        }

        /// <summary>
        /// Gets / Sets whether the param is Binary data or ASCII
        /// </summary>
        [Description("SPPARAM_WGT_BINARY_DATA_Desc")]
        [DisplayName("SPPARAM_WGT_BINARY_DATA")]
        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(bool))]
        [Browsable(false)]
        public override bool IsBinaryData
        {
            get
            {
                // The References_Type setter reads this flag and ignores new reference types while
                // it is true.
                return m_sp.getBinary();
            }
            set
            {
                m_sp.setBinary(value);
            }
        }

        /// <summary>
        /// Gets / Sets the Units.
        /// Implicitly echos the Length property on the underlying DataColumn object.
        /// So setting this property causes the underlying data column's length property
        /// to get set.
        /// </summary> 
        [Browsable(false)]
        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(PropertyList))]
        [Description("SPPARAM_WGT_UNITS_Desc")]
        [DisplayName("SPPARAM_WGT_UNITS")]
        public override string Units
        {
            get
            {
                return this.m_sp.LengthUnit();
            }
            set
            {
                this.m_sp.LengthUnit(value);
            }
        }

        /// <summary>
        /// Gets / Sets the Comment.
        /// Echos the Comment property on the underlying DataColumn object
        /// </summary> 
        [Editor(typeof(string), typeof(string))]
        [Description("SPPARAM_WGT_COMMENT_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        [DisplayName("SPPARAM_WGT_COMMENT")]
        public override string Comment
        {
            get
            {                
                return this.m_sp.Comment;
            }
            set
            {            
                this.m_sp.Comment = value;
            }
        }

        /// <summary>
        /// Gets / Sets the mode (IN, OUT or IN/OUT) of the parameter 
        /// </summary>        
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("SPPARAM_WGT_MODE_Desc")]
        [DisplayName("SPPARAM_WGT_MODE")]
        [TypeConverter(typeof(PropertyList))]
        public override string Mode
        {
            set
            {
                if (value != null)
                {
                    // Normalizing first makes the match insensitive to case and surrounding
                    // spaces: " inout " becomes "INOUT" and selects INOUT.
                    value = value.Trim().ToUpper();

                    // Only the exact normalized words IN and INOUT are recognized; every other
                    // non-null value, an empty string included, selects OUT.
                    if (value.Equals("IN"))
                        m_sp.Mode = SPParam.ParamMode.IN;
                    else if (value.Equals("INOUT"))
                        m_sp.Mode = SPParam.ParamMode.INOUT;
                    else
                        m_sp.Mode = SPParam.ParamMode.OUT;
                }
                else
                {
                    value = SPParam.ParamMode.IN.ToString();
                    // Null resets the mode to IN, the same default the connection constructor
                    // applies.
                    m_sp.Mode = SPParam.ParamMode.IN;
                }
            }
            get
            {
                // Returns the enum member's name, so the grid shows IN, OUT or INOUT whatever
                // localized text was picked from the mode list.
                return m_sp.Mode.ToString();
            }
        }

        /// <summary>
        /// Gets / Sets the Data Type Style. Model / Like / Ref
        /// </summary> 
        [TypeConverter(typeof(PropertyList))]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string DataTypeStyle
        {
            get
            {
                // The style text is kept and interpreted by m_sp; the choices offered come from
                // the IDS_PARAM_SPECIFY_DTYPE branch of QueryListBox.
                return this.m_sp.GetDataTypeStyle();
            }
            set
            {
                this.m_sp.SetDataTypeStyle(value);
            }
        }

        /// <summary>
        /// Gets / Sets the name of the OWNER when using Data Type Style = Like
        /// </summary> 
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        [Category("IDS_PARAM_LIKE")]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        public override string Like_OwnerName
        {
            get
            {
                // Displayed formatted but stored raw, and QueryListBox passes the raw stored value
                // to populateTblName and populateTblColName.
                return SQLIdentifierFormatter.FormatUserIdentifier(this.m_sp.LikeOwner());
            }
            set
            {
                this.m_sp.LikeOwner(value);
            }
        }

        /// <summary>
        /// Gets / Sets the name of the TABLE when using Data Type Style = Like
        /// </summary> 
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        [Category("IDS_PARAM_LIKE")]
        public override string Like_TableName
        {
            get
            {
                // QueryListBox reads this stored table together with the stored owner to list
                // columns, so both must be set before the column list can be non-empty.
                return SQLIdentifierFormatter.FormatUserIdentifier(this.m_sp.LikeTable());
            }
            set
            {
                this.m_sp.LikeTable(value);
            }
        }

        /// <summary>
        /// Gets / Sets the name of the COLUMN when using Data Type Style = Like
        /// </summary> 
        [DisplayName("IDS_PARAM_LIKE_COL")]
        [Category("IDS_PARAM_LIKE")]
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        public override string Like_ColumnName
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(this.m_sp.LikeColumn());
            }
            set
            {
                this.m_sp.LikeColumn(value);
            }
        }

        /// <summary>
        /// Gets / Sets the Type (text or byte) when using Data Type Style = Reference
        /// </summary> 
        [TypeConverter(typeof(PropertyList))]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [Category("IDS_PARAM_REF")]
        public override string References_Type
        {
            get
            {
                return this.m_sp.RefType();
            }
            set
            {
                // A new reference type is accepted only while the parameter is not binary data;
                // otherwise the assignment is dropped without any error and the old type remains.
                if (IsBinaryData == false)
                    this.m_sp.RefType(value);
            }
        }

        /// <summary>
        /// Gets / Sets the DefaultToNull flag which is applicable when using Data Type Style = Reference         
        /// </summary> 
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [Category("IDS_PARAM_REF")]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        [TypeConverter(typeof(bool))]
        public override bool References_DefaultNull
        {
            get
            {
                // The getter reads m_sp.DulValues() while the setter calls m_sp.DefaultToNull(),
                // two separate members of the parameter.
                return this.m_sp.DulValues();
            }
            set
            {
                this.m_sp.DefaultToNull(value);
            }
        }

        /// <summary>
        /// Gets / Sets the DefaultValue        
        /// </summary> 
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        [Editor(typeof(string), typeof(string))]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string DefaultValue
        {
            get
            {
                return this.m_sp.DefaultValue();
            }
            set
            {
                this.m_sp.setDefaultValue(value);
            }
        }

        /// <summary>
        /// Gets / Sets the substring start index - used with Lvarchar data type
        /// </summary>         
        [Editor(typeof(int), typeof(int))]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        public override int StartIndex
        {
            get
            {
                return this.m_sp.StartIndex();
            }
            set
            {
                this.m_sp.setStartIndex(value);
            }
        }

        /// <summary>
        /// Gets / Sets the Time Qualifier
        /// </summary> 
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        public override string TimeQualifier
        {
            get
            {
                return this.m_sp.getTimeQualifier();
            }
            set
            {
                this.m_sp.setTimeQualifier(value);
            }
        }
        /// <summary>
        /// Gets / Sets the Storage Specification
        /// </summary> 
        [DisplayName("TABCOLS_WGT_Storage")]
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_Storage_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string Storage
        {
            get
            {
                return this.m_sp.getStorage();
            }
            set
            {
                this.m_sp.setStorage(value);
            }
        }

        /// <summary>
        /// Gets / Sets the number of bytes to reserve when using Lvarchar data type
        /// </summary> 
        [Editor(typeof(int), typeof(int))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("TABCOLS_WGT_Reserve_Desc")]
        [DisplayName("TABCOLS_WGT_Reserve")]
        public override int Reserve
        {
            get
            {
                return this.m_sp.ReserveAmt();
            }
            set
            {
                this.m_sp.setReserveAmt(value);
            }
        }

        [Browsable(false)]
        private string getNewName()
        {
            // Increments the shared counter before building the name, so each call gets a new
            // suffix; with the counter at 2 the result is the SP_DEFAULT_PARAM_NAME text followed
            // by 3.
            paramNameCounter++;
            return (CNLS.loadString("SP_DEFAULT_PARAM_NAME") + paramNameCounter.ToString());
        }      
                
        /// <summary>
        /// Returns the lists of each property
        /// </summary>
        public override object QueryListBox(string whichProp)
        {
            // Used only by the branches that return a ListBox; the fixed-choice branches return
            // plain string arrays instead, so callers must handle both result types as well as
            // null.
            ListBox lb = new ListBox();

            // Each branch matches whichProp against a property's localized display name through
            // CNLS.loadString, so callers pass display names, not property names, and the first
            // match wins.
            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_DATA_TYPE")))
            {
                List<string> dataTypeList = VsConnInst.GetSupportedDataTypes();
                // Sorted before filtering, so whatever remains stays in alphabetical order; the
                // filter removes entries from the same list in place.
                dataTypeList.Sort();
                RemoveAlreadyPickedUpDTypes(ref dataTypeList);
                lb.Items.AddRange(dataTypeList.ToArray());
                return lb;
            }

            // Fixed choice lists are rebuilt from localized strings on every call, in the order
            // they appear in the drop-down.
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE")))
            {
                string[] list = new string[3];
                list[0] = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL");
                list[1] = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE");
                list[2] = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF");
                return list;
            }

            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
            {
                string[] list = new string[3];
                list[0] = CNLS.loadString("PARAM_TYPE_IN");
                list[1] = CNLS.loadString("PARAM_TYPE_OUT");
                list[2] = CNLS.loadString("PARAM_TYPE_IN_OUT");
                return list;
            }        

            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_OWNER")))
            {
                // Read live from the connection's schemas on every call; an empty array results
                // when there is no connection or no schema.
                lb.Items.AddRange(populateTblOwner());                
                return lb;
                
            }
            
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_TABLE")))
            {                
                // Uses the owner already stored in m_sp, unformatted; an unset or blank owner
                // yields an empty list.
                lb.Items.AddRange(populateTblName(m_sp.LikeOwner()));
                return lb;
            }            

            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_COL")))
            {                
                // Needs both the stored owner and the stored table; if either is blank or the
                // table is not found, the list is empty.
                lb.Items.AddRange(populateTblColName(m_sp.LikeOwner(), m_sp.LikeTable()));
                return lb;
            }
            
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_REF_TYPE")))
            {
                string[] list = new string[2];
                list[0] = CNLS.loadString("IDS_PARAM_REF_TEXT");
                list[1] = CNLS.loadString("IDS_PARAM_REF_BYTE");
                return list;
            }

            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_UNITS")))
            {
                string[] list = new string[3];
                list[0] = CNLS.loadString("BYTES");
                list[1] = CNLS.loadString("MEGA_BYTES"); 
                list[2] = CNLS.loadString("GIGA_BYTES");
                return list;
            }            

            // Any property not matched above is passed to CheckWithTheSubClass, which in this
            // class returns null.
            return this.CheckWithTheSubClass(whichProp);
        }

        private void RemoveAlreadyPickedUpDTypes(ref List<string> dtList)
        {
            // With no connection, nothing is removed and the sorted list passes through unchanged.
            if (base.VsConnInst != null)
            {
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.LONGVARCHAR))
                {
                    // The else-if removes only one spelling: if the list held both LONGVARCHAR and
                    // LONG VARCHAR, only the unspaced one would go. List.Remove also drops just
                    // the first occurrence of a name.
                    if (dtList.Contains("LONGVARCHAR"))
                        dtList.Remove("LONGVARCHAR");
                    else if (dtList.Contains("LONG VARCHAR"))
                        dtList.Remove("LONG VARCHAR");
                }
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.LONGVARGRAPHIC))
                {
                    if (dtList.Contains("LONGVARGRAPHIC"))
                        dtList.Remove("LONGVARGRAPHIC");
                    else if (dtList.Contains("LONG VARGRAPHIC"))
                        dtList.Remove("LONG VARGRAPHIC");
                }
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.DATALINK))
                {
                    if (dtList.Contains("DATALINK"))
                        dtList.Remove("DATALINK");
                }
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.ROWID))
                {
                    if (dtList.Contains("ROWID"))
                        dtList.Remove("ROWID");
                }
                // Unlike the checks above, this block runs when the SERIAL feature is supported.
                // It removes the serial, text, byte and large-object types from the choices; when
                // SERIAL is unsupported they all stay.
                if (base.VsConnInst.IsFeatureSupported(ProviderFeature.SERIAL))
                {
                    if (dtList.Contains(VSDataType.SQL_TYPE_SERIAL))
                        dtList.Remove(VSDataType.SQL_TYPE_SERIAL);
                    if (dtList.Contains(VSDataType.SQL_TYPE_SERIAL8))
                        dtList.Remove(VSDataType.SQL_TYPE_SERIAL8);
                    if (dtList.Contains(VSDataType.SQL_TYPE_TEXT))
                        dtList.Remove(VSDataType.SQL_TYPE_TEXT);
                    if (dtList.Contains(VSDataType.SQL_TYPE_BYTE))
                        dtList.Remove(VSDataType.SQL_TYPE_BYTE);
                    if (dtList.Contains(VSDataType.SQL_TYPE_CLOB))
                        dtList.Remove(VSDataType.SQL_TYPE_CLOB);
                    if (dtList.Contains(VSDataType.SQL_TYPE_BLOB))
                        dtList.Remove(VSDataType.SQL_TYPE_BLOB);
                }
            }
        }

        /// <summary>
        /// Returning null makes QueryListBox yield null for any property it does not list; a
        /// subclass can override this to supply further lists.
        /// </summary>
        protected override object CheckWithTheSubClass(string whichProp)
        {            
            return null;
        }        

        public override void AddPropertyCommands()
        {
            // An exception ends registration at the failing command and is swallowed, so the
            // commands after it, including the subclass ones, are not added and the caller gets no
            // error.
            try
            {
                // Each command is registered by its string name with the same two flags; each
                // string has to match the property's name exactly.
                this.PropertyCommands.Add(new PropertyCommand("Name", true, false));                
                this.PropertyCommands.Add(new PropertyCommand("Length", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Precision", true, false));                                 
                this.PropertyCommands.Add(new PropertyCommand("Scale", true, false));                
                this.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                this.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Units", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Mode", true, false));
                this.PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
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
                // Subclass commands are added last, after every command of this class.
                this.AddSubClassPropertyCommands();
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// This method returns the schema names of the LUW db
        /// (non managed DLL based implementation)
        /// </summary>
        public string[] populateTblOwner()
        {
            int i = 0;
            if (vsConnInst != null)
            {
                System.Collections.ArrayList tableList = null;
                // The schema names arrive through the out parameter; a null or empty result falls
                // through to the empty array.
                UIUtilities.GetListOfSchemas(vsConnInst.DataConn, out tableList);
                if (tableList != null && tableList.Count > 0)
                {
                    string[] lbItems = new string[tableList.Count];
                    // The foreach casts each element to string, so a non-string entry throws
                    // InvalidCastException; i tracks the next array slot.
                    foreach (string tblName in tableList)
                    {
                        lbItems[i] = tblName;
                        i++;
                    }
                    return lbItems;
                }
            }
            return new string[0];
        }
        /// <summary>
        /// This method returns the user table object names in one of the schemas of the LUW db
        /// (non managed DLL based implementation)
        /// </summary>
        public string[] populateTblName(string owner)
        {

            // A null or blank owner returns an empty array without touching the connection.
            if (owner != null && owner.Trim().Length != 0)
            {
                // The owner is trimmed and quoted before the schema object is built, so the lookup
                // uses the quoted SQL form of the name.
                owner = Db2UtilHandler.GetQuotedSQLIdentifier(owner.Trim());
                SchemaObject schemaObj = new SchemaObject(owner);
                // Tables are loaded from the connection only when the new schema object has none;
                // if loading still gives none, the empty array is returned.
                if (schemaObj.ListOfTables == null || schemaObj.ListOfTables.Count == 0)
                {
                    schemaObj.VSLoadTheTables(vsConnInst);
                }
                if (schemaObj.ListOfTables != null && schemaObj.ListOfTables.Count > 0)
                {
                    string[] lbItems = new string[schemaObj.ListOfTables.Count];
                    for (int i = 0; i < schemaObj.ListOfTables.Count; i++)
                    {
                        // Entries are read by index and cast to TableObject; only each table's
                        // Name goes into the result, in the list's index order.
                        TableObject table = (TableObject)schemaObj.ListOfTables.GetByIndex(i);
                        lbItems[i] = table.Name;
                    }
                    return lbItems;
                }
            }
            return new string[0];
        }        

        /// <summary>
        /// This method returns the column names of a user table in one of the schemas of the LUW db
        /// (non managed DLL based implementation)
        /// </summary>
        public string[] populateTblColName(string owner, string table)
        {
            // Both owner and table must be non-blank; otherwise an empty array is returned.
            if (owner != null && owner.Trim().Length != 0 &&
                table != null && table.Trim().Length != 0)
            {
                owner = Db2UtilHandler.GetQuotedSQLIdentifier(owner.Trim());
                // The table is quoted the same way as the owner, and this quoted form is what gets
                // compared with each table's Name below.
                table = Db2UtilHandler.GetQuotedSQLIdentifier(table.Trim());
                bool found = false;
                SchemaObject schemaObj = new SchemaObject(owner);
                if (schemaObj.ListOfTables == null || schemaObj.ListOfTables.Count == 0)
                {
                    schemaObj.VSLoadTheTables(vsConnInst);
                }
                if (schemaObj.ListOfTables != null && schemaObj.ListOfTables.Count > 0)
                {
                    for (int i = 0; i < schemaObj.ListOfTables.Count; i++)
                    {
                        TableObject tab = (TableObject)schemaObj.ListOfTables.GetByIndex(i);
                        // String.Equals is an exact, case-sensitive comparison, so the quoted name
                        // must match tab.Name character for character; non-matching tables are
                        // skipped by continue.
                        if (tab.Name.Equals(table))
                        {
                            found = true;
                        }
                        else
                        {
                            continue;
                        }
                        if (found)
                        {
                            // The first matching table's columns are copied by index, each cast to
                            // string, and returned immediately; later tables are never examined.
                            string[] lbItems = new string[tab.Columns.Count];
                            for (int j = 0; j < tab.Columns.Count; j++)
                            {
                                lbItems[j] = (string)tab.Columns.GetByIndex(j);
                            }
                            return lbItems;
                        }
                    }
                }
            }
            // Reached when the owner or table is blank, no tables load, or no table name matches.
            return new string[0];
        }
    }   
}
