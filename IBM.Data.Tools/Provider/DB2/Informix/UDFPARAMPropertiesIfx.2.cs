/*
 * Wraps one IfxUDFParam and exposes its fields as properties for a property grid, reading and
 * writing straight through to that object with no local copies. Getters for identifier-valued
 * properties pass the stored value through SQLIdentifierFormatter.FormatUserIdentifier, while
 * setters store what they are given unchanged. QueryListBox is called with a property's localized
 * display name and returns the choices for that property's editor, either a ListBox or a string
 * array. The LIKE lists are chained: the table list reads the stored owner and the column list
 * reads both owner and table, so they only fill once the earlier values are set. Data-type choices
 * come from the connection and are pruned by FilterDataTypesBySupportedFeatures according to the
 * server's feature flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    using IBM.Data.Tools.db2vcmui.nongui.utilities;
    using System.ComponentModel;
    using System.Drawing.Design;

    /// <summary>
    /// Every property of this class delegates to m_sp, so the wrapped object must be assigned
    /// before any property is read or written.
    /// </summary>
    public class UDFPARAMPropertiesIfx : UDFParamProperties
    {

        //Initialize with the sub class object
        protected IfxUDFParam m_sp;

        /// <summary>
        /// Static, so the counter is shared by every instance and keeps rising for the life of the
        /// process rather than restarting per function.
        /// </summary>
        private static int m_paragCount;

        public UDFPARAMPropertiesIfx(VSConnection vsConn): base(vsConn)
        {
            // m_sp has to exist before InitUDFParamIfx runs, because the DataType, Length and Mode
            // setters it calls all dereference m_sp.
            this.m_sp = new IfxUDFParam(vsConn, true);
            this.InitUDFParamIfx();
            this.Mode = IfxUDFParam.ParamMode.IN.ToString();
        }
        //constructor
        public UDFPARAMPropertiesIfx(IfxUDFParam param): base(param) 
        {
            // Only the reference is stored, so edits made through this wrapper change the caller's
            // IfxUDFParam object, and no defaults are applied on this path.
            this.m_sp = param;
        }

        //Set some default values on the object.
        private void InitUDFParamIfx()
        {
            // The DataType setter writes m_sp.Dtype.DataType with no null check, so this relies on
            // the new IfxUDFParam already holding a Dtype.
            this.DataType = VSDataType.SQL_TYPE_VARCHAR;
            this.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            this.Mode = IfxUDFParam.ParamMode.IN.ToString();
        }

        /// <summary>
        /// The setter casts to IfxUDFParam, so assigning any other IParameter implementation throws
        /// InvalidCastException, while null passes the cast and is stored.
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
                m_sp = (IfxUDFParam)value;
            }
        }

        #region Display Properties
        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_COLUMN_NAME"), Description("UDFPARAM_WGT_COLUMN_NAME_Desc"), Editor(typeof(string), typeof(string))]
        public override string Name
        {
            // The getter returns the formatted identifier but the setter stores the raw input, so
            // a value read back may differ in form from the one written.
            get { return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name); }
            set { m_sp.Name = value; }
        }

        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_DATA_TYPE"), Description("UDFPARAM_WGT_DATA_TYPE_Desc"),Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public override string DataType
        {
            get
            {
                // With no Dtype the grid shows an empty string instead of throwing, but the setter
                // below has no such guard.
                if ( m_sp.Dtype==null )
                    return "";
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.DataType);
            }
            set { m_sp.Dtype.DataType = value; }
        }  
      
        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA"), Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc"), Editor(typeof(string), typeof(string))]
        public override string DataTypeSchema
        {
            get { return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema); }
            set { m_sp.DataTypeSchema = value; }
        }

        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_LENGTH"), Description("UDFPARAM_WGT_LENGTH_Desc"), Editor(typeof(int), typeof(int))]
        public override int Length
        {
            get { return m_sp.Length; }
            set { m_sp.Length = value; }
        }

        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_PRECISION"), Description("UDFPARAM_WGT_PRECISION_Desc"), Editor(typeof(int), typeof(int))]
        public override int Precision
        {
            get { return m_sp.Precision; }
            set { m_sp.Precision = value; }
        }

        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_SCALE"), Description("UDFPARAM_WGT_SCALE_Desc"), Editor(typeof(int), typeof(int))]
        public override int Scale
        {
            get { return m_sp.Scale; }
            set { m_sp.Scale = value; }
        }

        /// <summary>
        /// Hidden from the grid through Browsable(false), yet still registered in
        /// AddSubClassPropertyCommands, so the value remains reachable by name.
        /// </summary>
        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_BINARY_DATA"), Description("UDFPARAM_WGT_BINARY_DATA_Desc"), TypeConverter(typeof(System.Boolean)), Browsable(false)]
        public override Boolean IsBinaryData
        {
            get { return m_sp.IsBinaryData; }
            set { m_sp.IsBinaryData = value; }
        }

        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_UNITS"), Description("UDFPARAM_WGT_UNITS_Desc"), TypeConverter(typeof(PropertyList)),Browsable(false)]
        public override string Units
        {
            get { return m_sp.Units; }
            set { m_sp.Units = value; }
        }

        [Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_COMMENT"), Description("UDFPARAM_WGT_COMMENT_Desc"), Editor(typeof(string), typeof(string)), Browsable(false)]
        public override string Comment
        {
            get {
                return m_sp.Comment;
            }
            set {
                m_sp.Comment = value;
            }
        }

        [Browsable(false)]
        private string getNextParamName()
        {
            // Pre-increment, so the first generated name ends in 1 and the next in 2.
            ++m_paragCount;
            string outString = CNLS.loadString("SP_DEFAULT_PARAM_NAME") + m_paragCount;
            return outString;
        }

        #endregion  
        #region Additional Properties

        [Category("SPPARAM_WGT_GENERAL"), DisplayName("IDS_PARAM_SPECIFY_DTYPE"), Description("IDS_PARAM_SPECIFY_DTYPE_DESC"), TypeConverter(typeof(PropertyList))]
        public override string DataTypeStyle
        {
            // Holds which of the three IDS_PARAM_SPECIFY_DTYPE choices from QueryListBox applies:
            // plain SQL type, LIKE a column, or REFERENCES.
            get { return m_sp.udfpType; }
            set { m_sp.udfpType = value; }
        }

        [Category("IDS_PARAM_LIKE"), DisplayName("IDS_PARAM_LIKE_OWNER"), Description("IDS_PARAM_LIKE_OWNER_DESC"), Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public override string Like_OwnerName
        {
            // The raw ownerName stored here is what populateTblName and populateTblColName later
            // read to build the table and column lists.
            get { return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.ownerName); }
            set { m_sp.ownerName = value; }
        }

        [Category("IDS_PARAM_LIKE"), DisplayName("IDS_PARAM_LIKE_TABLE"), Description("IDS_PARAM_LIKE_TABLE_DESC"), Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public override string Like_TableName
        {
            // Feeds the column list: populateTblColName looks up this stored name among the
            // owner's tables.
            get { return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.tableName); }
            set { m_sp.tableName = value; }
        }

        [Category("IDS_PARAM_LIKE"), DisplayName("IDS_PARAM_LIKE_COL"), Description("IDS_PARAM_LIKE_COL_DESC"), Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public override string Like_ColumnName
        {
            get { return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.columnName); }
            set { m_sp.columnName = value; }
        }

        [Category("IDS_PARAM_REF"), DisplayName("IDS_PARAM_REF_TYPE"), Description("IDS_PARAM_REF_TYPE_DESC"), TypeConverter(typeof(PropertyList))]
        public override string References_Type
        {
            // Picked from the two IDS_PARAM_REF choices returned by QueryListBox.
            get { return m_sp.refType; }
            set { m_sp.refType = value; }
        }

        [Category("IDS_PARAM_REF"), DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL"), Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC"), TypeConverter(typeof(Boolean))]
        public override bool References_DefaultNull
        {
            get { return m_sp.defaultToNull; }
            set { m_sp.defaultToNull = value; }
        }

        [Category("SPPARAM_WGT_GENERAL"), DisplayName("SP_IDS_DEFAULT_VALUE"), Description("SP_IDS_DEFAULT_VALUE_DESC"), Editor(typeof(string), typeof(string))]
        public override string DefaultValue
        {
            get
            {
                return m_sp.defaultValue;
            }
            set
            {
                m_sp.defaultValue = value;
            }
        }

        [Category("SPPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_START_INDEX"), Description("TABCOLS_WGT_START_INDEX_Desc"), Editor(typeof(int), typeof(int))]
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

        [Category("SPPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_TIME_QUALIFIER"), Description("TABCOLS_WGT_TIME_QUALIFIER_Desc"), Editor(typeof(string), typeof(string))]
        public override string TimeQualifier
        {
            get
            {
                return m_sp.timeQualifier;
            }
            set
            {
                m_sp.timeQualifier = value;
            }
        }

        [Category("SPPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_Storage"), Description("TABCOLS_WGT_Storage_Desc"),Editor(typeof(string), typeof(string))]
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
        /// Carries only an Editor attribute, so it appears in the grid without the category,
        /// display name and description the other properties have.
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

        [Category("SPPARAM_WGT_GENERAL"), DisplayName("SPPARAM_WGT_MODE"), Description("SPPARAM_WGT_MODE_Desc"), TypeConverter(typeof(PropertyList)),Browsable(true)]
        public String Mode
        {            
            // Returns the enum member's name, for example "INOUT", not a localized label.
            get { return m_sp.paramMode.ToString(); }
            set
            {
                // A null value is treated as IN, so clearing the field resets the mode instead of
                // throwing on Trim.
                if (value == null) value = IfxUDFParam.ParamMode.IN.ToString();

                // Matching trims and upper-cases first, so " inout " becomes INOUT; only IN and
                // INOUT are recognised, and every other string, including "OUT", "" and "IN OUT",
                // falls to OUT.
                switch (value.Trim().ToUpper())
                {
                    case "IN":
                        m_sp.paramMode = IfxUDFParam.ParamMode.IN;
                        break;
                    case "INOUT":
                        m_sp.paramMode = IfxUDFParam.ParamMode.INOUT;
                        break;
                    default:
                        m_sp.paramMode = IfxUDFParam.ParamMode.OUT;
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// whichProp is compared against localized display strings, so it must be the display name
        /// after loading through CNLS, not the property name; the first match wins. Properties
        /// using PropertyCombo get a ListBox back, and those using the PropertyList converter get a
        /// string array.
        /// </summary>
        public override object QueryListBox(string whichProp)
        {
            #region Data Types
            if (whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_DATA_TYPE")))
            {
                List<string> dataTypes = vsConnInst.GetSupportedDataTypes();
                // Sorting happens before filtering; Remove keeps the order of what remains, so the
                // list shown stays alphabetical.
                dataTypes.Sort();
                FilterDataTypesBySupportedFeatures(ref dataTypes);
                
                ListBox L = new ListBox();
                L.Items.AddRange(dataTypes.ToArray());

                return L;
            }
            #endregion
            #region Units
            // Units is hidden from the grid, but its choices are still served here if asked for.
            if (whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_UNITS")))
            {
                return new String[] {
                        CNLS.loadString("BYTES"),
                        CNLS.loadString("MEGA_BYTES"),
                        CNLS.loadString("GIGA_BYTES")
                    };
            }
            #endregion
            #region Param Modes
            // These entries are localized labels; the Mode setter only recognises the literal IN
            // and INOUT after trimming and upper-casing.
            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
            {
                return new string[] {
                        CNLS.loadString("PARAM_TYPE_IN"),
                        CNLS.loadString("PARAM_TYPE_OUT"),
                        CNLS.loadString("PARAM_TYPE_IN_OUT")
                    };
            }
            #endregion
            #region Ref Stuff
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_REF_TYPE")))
            {
                return new string[] {
                        CNLS.loadString("IDS_PARAM_REF_TEXT"),
                        CNLS.loadString("IDS_PARAM_REF_BYTE")
                    };
            }
            #endregion
            #region Param Types
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE")))
            {
                return new string[] {
                    CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"),
                    CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"),
                    CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF")
                };
            }
            #endregion
            #region Like Stuff
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_OWNER")))
            {
                ListBox L = new ListBox();
                // populateTblOwner never returns null, so AddRange always receives an array, empty
                // when there is no connection or no schemas.
                L.Items.AddRange(populateTblOwner());

                return L;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_TABLE")))
            {
                ListBox L = new ListBox();
                // Uses the stored, unformatted owner, so the list stays empty until Like_OwnerName
                // has been set.
                L.Items.AddRange(populateTblName(m_sp.ownerName));

                return L;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_COL")))
            {
                ListBox L = new ListBox();
                // Needs both owner and table already set; if either is blank, or the table is not
                // found, the list comes back empty.
                L.Items.AddRange(populateTblColName(m_sp.ownerName, m_sp.tableName));

                return L;
            }
            #endregion
            // Any display name not matched above is passed on to CheckWithTheSubClass, whose
            // result is returned unchanged.
            return this.CheckWithTheSubClass(whichProp);
        }

        /// <summary>
        /// Edits the caller's list in place; with no connection the list is left as it is. Each
        /// Remove deletes only the first matching entry.
        /// </summary>
        private void FilterDataTypesBySupportedFeatures(ref List<string> dataTypes)
        {
            if (VsConnInst != null)
            {             
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.TABCOLS_LONGVARCHAR_DATATYPE_SUPPORTED))
                {
                    // Only one spelling is removed: if "LONGVARCHAR" is present, "LONG VARCHAR" is
                    // not checked. For example, a list holding only "LONG VARCHAR" on a server
                    // without the feature loses that entry.
                    if (dataTypes.Contains("LONGVARCHAR"))
                        dataTypes.Remove("LONGVARCHAR");
                    else if (dataTypes.Contains("LONG VARCHAR"))
                        dataTypes.Remove("LONG VARCHAR");
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.TABCOLS_LONGVARGRAPHIC_DATATYPE_SUPPORTED))
                {
                    if (dataTypes.Contains("LONGVARGRAPHIC"))
                        dataTypes.Remove("LONGVARGRAPHIC");
                    else if (dataTypes.Contains("LONG VARGRAPHIC"))
                        dataTypes.Remove("LONG VARGRAPHIC");
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.TABCOLS_DATALINK_DATATYPE_SUPPORTED))
                {
                    if (dataTypes.Contains("DATALINK"))
                        dataTypes.Remove("DATALINK");
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.TABCOLS_ROWID_DATATYPE_SUPPORTED))
                {
                    if (dataTypes.Contains("ROWID"))
                        dataTypes.Remove("ROWID");
                }

                // Unlike the checks above, this flag removes types when it is supported: with
                // UDFPARAM_RESTRICTED_DATATYPES on, the serial, TEXT, BYTE, CLOB and BLOB types
                // are dropped from the choices.
                if (VsConnInst.IsFeatureSupported(ProviderFeature.UDFPARAM_RESTRICTED_DATATYPES))
                {
                    if (dataTypes.Contains(VSDataType.SQL_TYPE_SERIAL))
                        dataTypes.Remove(VSDataType.SQL_TYPE_SERIAL);
                    if (dataTypes.Contains(VSDataType.SQL_TYPE_SERIAL8))
                        dataTypes.Remove(VSDataType.SQL_TYPE_SERIAL8);
                    if (dataTypes.Contains(VSDataType.SQL_TYPE_TEXT))
                        dataTypes.Remove(VSDataType.SQL_TYPE_TEXT);
                    if (dataTypes.Contains(VSDataType.SQL_TYPE_BYTE))
                        dataTypes.Remove(VSDataType.SQL_TYPE_BYTE);
                    if (dataTypes.Contains(VSDataType.SQL_TYPE_CLOB))
                        dataTypes.Remove(VSDataType.SQL_TYPE_CLOB);
                    if (dataTypes.Contains(VSDataType.SQL_TYPE_BLOB))
                        dataTypes.Remove(VSDataType.SQL_TYPE_BLOB);
                }

            }
        }

        /// <summary>
        /// Add sub class' property commands
        /// </summary>
        protected override void AddSubClassPropertyCommands()
        {
            // The strings must match the property names exactly, since they are given as text
            // rather than bound to the members.
            base.PropertyCommands.Add(new PropertyCommand("Name", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Length", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
            base.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
            base.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
            base.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Units", true, false));
            base.PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Mode", true, false));
            base.PropertyCommands.Add(new PropertyCommand("StartIndex", true, false));
            base.PropertyCommands.Add(new PropertyCommand("TimeQualifier", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Storage", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Reserve", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Like_OwnerName", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Like_TableName", true, false));
            base.PropertyCommands.Add(new PropertyCommand("Like_ColumnName", true, false));
            base.PropertyCommands.Add(new PropertyCommand("References_Type", true, false));
            base.PropertyCommands.Add(new PropertyCommand("References_DefaultNull", true, false));
            base.PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
        }

        //Populate the Table owner name like combo box
        public string[] populateTblOwner()
        {
            // The result is never null: a missing connection or a null or empty schema list yields
            // an empty array.
            int i = 0;
            if (vsConnInst != null)
            {
                ArrayList arrlstSchema = null;
                // The schema list comes back through the out parameter and may be null, which the
                // next check allows for.
                UIUtilities.GetListOfSchemas(vsConnInst.DataConn, out arrlstSchema);
                if (arrlstSchema != null && arrlstSchema.Count != 0)
                {
                    string[] outstring = new string[arrlstSchema.Count];
                    // Each element is cast to string by foreach, so a non-string entry in the
                    // ArrayList would throw InvalidCastException.
                    foreach (string owner in arrlstSchema)
                    {
                        outstring[i] = owner;
                        i++;
                    }
                    return outstring;
                }
            }
            return new string[0];
        }

        public string[] populateTblName(string owner)
        {
            // A null or blank owner returns an empty array without touching the connection.
            if (owner != null && (owner.Trim().Length != 0))
            {
                // Trimming comes before delimiter removal so surrounding spaces do not stop the
                // delimiters from being recognised.
                owner = IdentifierUtilities.RemoveDelimiter(owner.Trim());
                SchemaObject sch = new SchemaObject(owner);

                // Tables are loaded only when the new SchemaObject reports none, so a schema that
                // already lists tables is not reloaded here.
                if (null == sch.ListOfTables || sch.ListOfTables.Count == 0)
                   sch.VSLoadTheTables(vsConnInst);

                if (null != sch.ListOfTables)
                {
                    if (sch.ListOfTables.Count != 0)
                    {
                        String[] retstring = new string[sch.ListOfTables.Count];

                        for (int i = 0; i < sch.ListOfTables.Count; i++)
                        {
                            // Each entry is cast to TableObject and only its Name is kept, in the
                            // index order of ListOfTables.
                            TableObject col = (TableObject)sch.ListOfTables.GetByIndex(i);

                            retstring[i] = col.Name;
                        }
                        return retstring;
                    }
                }
            }
            return new string[0];
        }

        public string[] populateTblColName(string owner, string table)
        {
            // Both owner and table must be non-blank; otherwise the method falls through to the
            // empty array at the end.
            bool isFound = false;
            if (owner != null && (owner.Trim().Length != 0))
            {
                if (table != null && (table.Trim().Length != 0))
                {
                    owner = IdentifierUtilities.RemoveDelimiter(owner.Trim());
                    // The table name is trimmed and undelimited the same way as the owner, so a
                    // quoted name can still match a stored plain name.
                    table = IdentifierUtilities.RemoveDelimiter(table.Trim());
                    SchemaObject sch = new SchemaObject(owner);

                    if (null == sch.ListOfTables || sch.ListOfTables.Count == 0)
                        sch.VSLoadTheTables(vsConnInst);

                    if (null != sch.ListOfTables)
                    {
                        if (sch.ListOfTables.Count != 0)
                        {
                            for (int j = 0; j < sch.ListOfTables.Count && !isFound; j++)
                            {
                                TableObject tblInst = (TableObject)sch.ListOfTables.GetByIndex(j);
                                // The comparison is an exact, case-sensitive string match, so a
                                // table stored in a different case is treated as not found.
                                if (tblInst.Name.Equals(table))
                                {
                                    // The array is sized from the matched table's column count, so
                                    // a table with no columns yields an empty array.
                                    string[] retstring = new string[tblInst.Columns.Count];
                                    int i = 0;
                                    isFound = true;
                                    
                                    for (i = 0; i < tblInst.Columns.Count; i++)
                                    {
                                        // Each column entry is cast to string, so ListOfTables
                                        // must hold column names as plain strings.
                                        retstring[i] = (string)tblInst.Columns.GetByIndex(i);                                        
                                    }
                                    
                                    // The first table with a matching name wins and the method
                                    // returns at once.
                                    return retstring;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    }                    
                }
            }
            // Reached when an input is blank, no tables load, or no table name matches; callers
            // get an empty array, never null.
            return new string[0];
        }
    }
}
