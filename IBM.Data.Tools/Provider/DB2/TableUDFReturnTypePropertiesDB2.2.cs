/*
 * Wraps a RoutineParameter so a property grid can show and edit one return column of a table
 * function. Every visible property reads from and writes to that one parameter object, and
 * identifiers are formatted on the way out. An instance is built either around an existing
 * parameter or from a connection; in the second case a fresh parameter is created and given a
 * VARCHAR default. When the grid asks for a drop-down, QueryListBox returns either the
 * connection's supported data types, sorted and then pruned by feature checks, or a fixed list of
 * length units. AddPropertyCommands registers the editable property names, and a set of hidden
 * properties answer with fixed empty values.
 */
using System;
using System.ComponentModel;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.DB2;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Collections.Generic;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// The column's values are not copied into this class; they live in m_sp, so two wrappers over
    /// one parameter see each other's edits.
    /// </summary>
    public class TableUDFReturnTypePropertiesDB2 : UDFReturnTypeProperties
    {	
        
        /// <summary>
        /// Backing parameter for every visible property; it must be non-null before any of them is
        /// read or written.
        /// </summary>
        protected RoutineParameter m_sp;
        /// <summary>
        /// Shared by all instances and changed only by DefaultSpName, so default names keep
        /// counting up across every column created in the process.
        /// </summary>
        private static int udfrtnNameCounter;        
        public string [] dtypes = db2vcmui.nongui.DataTypeNames.dtypeArray;
        
        /// <summary>
        /// Wraps an existing parameter as it is: unlike the connection constructor, it applies no
        /// VARCHAR default, so the parameter's current type and length are kept.
        /// </summary>
        public TableUDFReturnTypePropertiesDB2(RoutineParameter param)
        {
           m_sp = param;
        }

        /// <summary>
        /// The parameter is created before Initialize runs because the DataType and Length setters
        /// write straight into m_sp.
        /// </summary>
        public TableUDFReturnTypePropertiesDB2(VSConnection vsConn):base(vsConn)
        {
           m_sp = new RoutineParameter(vsConn, false);
           Initialize();
        }

        /// <summary>
        /// SortedList's indexer looks up by key, not by position, so the list must hold integer
        /// keys 0 to 5. A missing key gives null, and the ToString call then throws. A non-numeric
        /// length, precision or scale makes Convert.ToInt32 throw FormatException, after the fields
        /// before it have already been set. Example: keys 0 to 5 holding COL1, DECIMAL, 0, 9, 2,
        /// BYTES give precision 9 and scale 2.
        /// </summary>
        public void initializeProperties( SortedList lst)
        {
            Name = lst[0].ToString();
            DataType = lst[1].ToString();
            Length = Convert.ToInt32(lst[2].ToString());
            Precision = Convert.ToInt32(lst[3].ToString());
            Scale = Convert.ToInt32(lst[4].ToString());
            Units =  lst[5].ToString();
        }

        /// <summary>
        /// Sets the type first, then the default VARCHAR length.
        /// </summary>
        private void Initialize()
        {
             DataType = VSDataType.SQL_TYPE_VARCHAR;
             Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
        }

        
        /// <summary>
        /// Hidden from the grid; assigning anything other than a RoutineParameter makes the cast
        /// throw InvalidCastException.
        /// </summary>
        [Browsable(false)]
        public override IParameter ContainedObject
        {
            get { return m_sp; }
            set { m_sp = (RoutineParameter) value; }
        }

        /// <summary>
        /// The getter returns the name passed through SQLIdentifierFormatter.FormatUserIdentifier,
        /// while the setter stores the text as given, so a read after a write can differ from what
        /// was written.
        /// </summary>
        [DisplayName("UDFRTNTYPE_WGT_COLUMN_NAME")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("UDFRTNTYPE_WGT_COLUMN_NAME_Desc")]
        public override string Name
        {
            get { return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name)); }           
            set { m_sp.Name = value; }
        } 
     
        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_Desc")]
        public override string DataType
        {
            // An unset type reads as an empty string rather than null.
            get
            {
                if(m_sp.DataType_==null)
                    return "";

                return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataType_.GetValue()));
            }

            set { m_sp.DataType_.SetValue(value); }
        }

        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_SCHEMA_Desc")]
        public override string DataTypeSchema
        {
            // Formatted on read like Name, and stored unformatted on write.
            get { return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema)); }
            set { m_sp.DataTypeSchema = value; }
        }

        /// <summary>
        /// Length, precision and scale are not stored here; each read and write calls the matching
        /// Get or Set method on m_sp.
        /// </summary>
        [DisplayName("UDFRTNTYPE_WGT_LENGTH")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(Int32), typeof(Int32))]
        [Description("UDFRTNTYPE_WGT_LENGTH_Desc")]
        public override int Length
        {
            get { return (m_sp.GetLength()); }
            set { m_sp.SetLength(value); }
        }
        
        [DisplayName("UDFRTNTYPE_WGT_PRECISION")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(Int32), typeof(Int32))]
        [Description("UDFRTNTYPE_WGT_PRECISION_Desc")]
        public override int Precision
        {
            get { return m_sp.GetPrecision(); }
            set { m_sp.SetPrecision(value); }
        }

       
        [DisplayName("UDFRTNTYPE_WGT_SCALE")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Editor(typeof(Int32), typeof(Int32))]
        [Description("UDFRTNTYPE_WGT_SCALE_Desc")]
        public override int Scale
        {
            get {return (m_sp.GetScale());}
            set {m_sp.SetScale(value);}
        }

        [DisplayName("UDFRTNTYPE_WGT_BINARY_DATA")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [TypeConverter(typeof(bool))]
        [Description("UDFRTNTYPE_WGT_BINARY_DATA_Desc")]
        public override bool IsBinaryData
        {
            get { return m_sp.IsBinaryData(); }
            set{m_sp.SetBinaryData(value);}
        }

        /// <summary>
        /// The choices offered are the three localized unit strings that QueryListBox returns.
        /// </summary>
        [DisplayName("UDFRTNTYPE_WGT_UNITS")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [TypeConverter(typeof(PropertyList))]
        [Description("UDFRTNTYPE_WGT_UNITS_Desc")]
        public override string Units
        {
            get { return m_sp.GetUnits();}
            set { m_sp.SetUnits(value);}
        }

        /// <summary>
        /// Hidden from the grid, though AddPropertyCommands still registers it by name.
        /// </summary>
        [DisplayName("UDFRTNTYPE_WGT_COMMENT")]
        [Editor(typeof(string), typeof(string))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [Description("UDFRTNTYPE_WGT_COMMENT_Desc")]
        [Browsable(false)]
        public override string Comment
        {
            get { return m_sp.Comment; }
            set { m_sp.Comment = value; }
        }
        
        /// <summary>
        /// Increments the shared counter before reading it, so the first call gives the loaded
        /// prefix followed by 1, the next by 2, and so on across all instances.
        /// </summary>
        [Browsable(false)]
        private string DefaultSpName()
        {     
          udfrtnNameCounter = udfrtnNameCounter + 1;
          return CNLS.loadString("UDF_DEFAULT_RTNTYPE_NAME") + udfrtnNameCounter.ToString();
        }

        /// <summary>
        /// whichProp is compared with the localized text loaded for the DisplayName key, so the
        /// caller must pass that display text, not the C# property name. The data-type request
        /// returns a ListBox and the units request returns a string array. Any other name falls
        /// through to CheckWithTheSubClass, which here gives null.
        /// </summary>
        public override Object QueryListBox(string whichProp)
        {
           	
			ListBox scopesList = new ListBox();
            if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_DATA_TYPE")))
            {
			 	List <string>  supportedDataTypes = vsConnInst.GetSupportedDataTypes ();
                 // Sorting happens before pruning, and removals keep the order of what remains, so
                 // the box shows the surviving types in sorted order.
                 supportedDataTypes.Sort ();
                 RemovePropertyNotSupported(ref supportedDataTypes);
                 scopesList.Items.AddRange(supportedDataTypes.ToArray());
                 return scopesList;
            }
             else if(whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_UNITS")))
             {
                // Three localized strings, in the order bytes, megabytes, gigabytes.
                string[] arr = new string[] {CNLS.loadString("BYTES"),CNLS.loadString("MEGA_BYTES"),CNLS.loadString("GIGA_BYTES")};
				return arr;
			 }
			
			return CheckWithTheSubClass(whichProp);
        }

        /// <summary>
        /// Prunes the list in place using feature checks on the connection; nothing is removed when
        /// VsConnInst is null. Example: without LONG_VARCHAR support, a list of BIGINT, LONG
        /// VARCHAR, VARCHAR becomes BIGINT, VARCHAR.
        /// </summary>
        private void RemovePropertyNotSupported(ref List<string> lstDataTypes)
        {  
            if (VsConnInst != null)
            {
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARCHAR))
                {
                    // The joined spelling is tested first and the spaced one only if it is absent;
                    // List.Remove drops only the first match, so each check removes at most one
                    // entry.
                    if (lstDataTypes.Contains("LONGVARCHAR"))
                        lstDataTypes.Remove("LONGVARCHAR");
                    else if (lstDataTypes.Contains("LONG VARCHAR"))
                        lstDataTypes.Remove("LONG VARCHAR");
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARGRAPHIC))
                {
                    if (lstDataTypes.Contains("LONGVARGRAPHIC"))
                        lstDataTypes.Remove("LONGVARGRAPHIC");
                    else if (lstDataTypes.Contains("LONG VARGRAPHIC"))
                        lstDataTypes.Remove("LONG VARGRAPHIC");
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.DATALINK_COLUMN))
                {
                    if (lstDataTypes.Contains("DATALINK"))
                        lstDataTypes.Remove("DATALINK");
                }
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.ROW_ID))
                {
                    if (lstDataTypes.Contains("ROWID"))
                        lstDataTypes.Remove("ROWID");
                }
                // Here the test runs the other way: the types below are removed when
                // TABLE_UDF_TYPE_RESTRICTION is reported as supported, not when a feature is
                // missing.
                if (VsConnInst.IsFeatureSupported(ProviderFeature.TABLE_UDF_TYPE_RESTRICTION))
                {
                    if (lstDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL))
                        lstDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL);

                    if (lstDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL8))
                        lstDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL8);

                    if (lstDataTypes.Contains(VSDataType.SQL_TYPE_TEXT))
                        lstDataTypes.Remove(VSDataType.SQL_TYPE_TEXT);

                    if (lstDataTypes.Contains(VSDataType.SQL_TYPE_BYTE))
                        lstDataTypes.Remove(VSDataType.SQL_TYPE_BYTE);

                    if (lstDataTypes.Contains(VSDataType.SQL_TYPE_CLOB))
                        lstDataTypes.Remove(VSDataType.SQL_TYPE_CLOB);

                    if (lstDataTypes.Contains(VSDataType.SQL_TYPE_BLOB))
                        lstDataTypes.Remove(VSDataType.SQL_TYPE_BLOB);
                }
            }
        }
            		    	
		/// <summary>
		/// Hook through which subclasses answer QueryListBox for further properties; this class
		/// adds none and returns null.
		/// </summary>
		protected override Object CheckWithTheSubClass(string whichProp)
        {
			return null;
        }

        /// <summary>
        /// Registers properties by their C# names, then adds the subclass entries. An exception
        /// from any Add skips the remaining registrations, including AddSubClassPropertyCommands,
        /// and is not passed to the caller.
        /// </summary>
        public override void AddPropertyCommands()
        {
            try
            {
                base.PropertyCommands.Add(new PropertyCommand("Name", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Length", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                base.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                base.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                base.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                base.PropertyCommands.Add(new PropertyCommand("Units", true, false));
               
                AddSubClassPropertyCommands();
            }
            catch (Exception)
            {
            }
        }
		
		/// <summary>
		/// This and every property below is hidden and inert: the getters return null, false or 0
		/// and the setters discard the value, so a read after any write still gives that fixed
		/// value.
		/// </summary>
		[DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
		[Category("SPPARAM_WGT_GENERAL")]
		[TypeConverter(typeof(PropertyList))]
		[Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
		[Browsable(false)]
		public string DataTypeStyle 
		{
			get {return null;}	
			set{}
		}

    
        /// <summary>
        /// The three Like_ properties are not shown in the grid, so their combo editor is never
        /// reached there.
        /// </summary>
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public string Like_OwnerName 
        {
            get {return null;}	
            set{}
        }

        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        [Category("IDS_PARAM_LIKE")]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        [Browsable(false)]
        public string Like_TableName
        {
            get {return null;}	
            set{}
        }

        [Browsable(false)]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        [Description("IDS_PARAM_LIKE_COL_DESC")]
        public string Like_ColumnName
        {
            get {return null;}	
            set{}
        }

        [Category("IDS_PARAM_REF")]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        [TypeConverter(typeof(PropertyList))]
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [Browsable(false)]
        public string References_Type 
        {
            get {return null;}	
            set{}
        }

        [Category("IDS_PARAM_REF")]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [TypeConverter(typeof(bool))]
        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        [Browsable(false)]
        public bool References_DefaultNull
        {
            get {return false;}	
            set{}
        }

		[Category("SPPARAM_WGT_GENERAL")]
		[DisplayName("SP_IDS_DEFAULT_VALUE")]
		[Editor(typeof(string), typeof(string))]
		[Description("SP_IDS_DEFAULT_VALUE_DESC")]
		[Browsable(false)]
		public string DefaultValue
		{
			get {return null;}	
			set{}
		}

		[Category("SPPARAM_WGT_GENERAL")]
		[DisplayName("TABCOLS_WGT_START_INDEX")]
		[Editor(typeof(Int32), typeof(Int32))]
		[Description("TABCOLS_WGT_START_INDEX_Desc")]
		[Browsable(false)]
		public int StartIndex
		{
			get {return 0;}	
			set{}
		}

		[Category("SPPARAM_WGT_GENERAL")]
		[DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
		[Editor(typeof(string), typeof(string))]
		[Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
		[Browsable(false)]
		public string TimeQualifier
		{
			get {return null;}	
			set{}
		}

		[Category("SPPARAM_WGT_GENERAL")]
		[DisplayName("TABCOLS_WGT_Storage")]
		[Editor(typeof(string), typeof(string))]
		[Description("TABCOLS_WGT_Storage_Desc")]
		[Browsable(false)]
		public string Storage
		{
			get {return null;}	
			set{}
		}

		[Category("SPPARAM_WGT_GENERAL")]
		[DisplayName("TABCOLS_WGT_Reserve")]
		[Editor(typeof(Int32), typeof(Int32))]
		[Description("TABCOLS_WGT_Reserve_Desc")]
		[Browsable(false)]
		public int Reserve
		{
			get {return 0;}	
			set{}
		}
    }
}
