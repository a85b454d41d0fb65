/*
 * Presents the return value of a stored routine as an object for a property grid. Every property
 * reads and writes through the single RoutineParameterObject held in m_sp. The constructors either
 * wrap an existing parameter object, or create a new one on a connection and preset it to VARCHAR
 * of the default length. QueryListBox fills the grid's dropdowns and matches the requested
 * property by its localized display name. For the data type it takes the connection's supported
 * types, sorts them and drops those that the server's feature flags rule out. AddPropertyCommands
 * registers one command per property name with the base property bag.
 */
namespace IBM.Data.Tools.Provider.DB2.Informix
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Design;
   
    using RenbeVio = IBM.Data.Tools.Designer;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Property;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.DataType.Common;

    using IBM.Data.Tools.Extension.Common;
    #endregion Using Directives

    public class RoutineReturnTypePropertiesIfx:IBM.Data.Tools.Property.UDFReturnTypeProperties
    {//begin of class RoutineReturnTypePropertiesIfx
       
        #region Fields
    
        /// <summary>
        /// Backing parameter object shared by every property below; each setter calls into it
        /// directly, so an edit in the grid changes this object, not a copy held by the sheet.
        /// </summary>
        protected RoutineParameterObject m_sp; 
        public String[] dtypes = db2vcmui.nongui.DataTypeList.TypeNames;
        #endregion 
       
        #region Constructors
        /// <summary>
        /// Wraps a parameter object supplied by the caller without passing a connection to the base
        /// and without setting a default type, so the object keeps the type and size it already
        /// has.
        /// </summary>
        public RoutineReturnTypePropertiesIfx(
          RoutineParameterObject param)
        {
            m_sp = param;
        }

        /// <summary>
        /// Creates a new parameter object on the connection and presets it, so a freshly created
        /// return type starts as VARCHAR of the default length.
        /// </summary>
        public RoutineReturnTypePropertiesIfx(
            VSConnection vsConn
            )
            : base(vsConn)
        {
            m_sp = new RoutineParameterObject(vsConn, false);
            SetDefaultDataType();
        }

        /// <summary>
        /// Reads type, length, precision, scale and units from a list keyed by the boxed integers 1
        /// to 5. A missing key yields null, and the ToString call then throws. A non-numeric entry
        /// for keys 2 to 4 makes Convert.ToInt32 throw a FormatException. For example, entries 1
        /// "DECIMAL", 2 "0", 3 "10", 4 "2" give DECIMAL with precision 10 and scale 2.
        /// </summary>
        public void initializeProperties(
            System.Collections.SortedList lst
             )
        {
            
            this.DataType = lst[(object)1].ToString();
            this.Length = System.Convert.ToInt32(lst[(object)2].ToString());
            this.Precision = System.Convert.ToInt32(lst[(object)3].ToString());
            this.Scale = System.Convert.ToInt32(lst[(object)4].ToString());
            this.Units = lst[(object)5].ToString();
        }
        private void  SetDefaultDataType() 
        {
            this.DataType = VSDataType.SQL_TYPE_VARCHAR;
		    this.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
        }
      
        #endregion

        #region Properties

        /// <summary>
        /// Hidden from the grid; the setter casts, so assigning an IParameter that is not a
        /// RoutineParameterObject throws InvalidCastException.
        /// </summary>
        [Browsable(false)]
        public override IParameter ContainedObject
        {
            get { return m_sp; }
            set { m_sp = (RoutineParameterObject)value; }
        }
        #endregion
        #region Override Properties
        /// <summary>
        /// The DisplayName key here is the same key that QueryListBox loads and compares against,
        /// so renaming one without the other stops QueryListBox from recognising this property.
        /// </summary>
        [Description("UDFRTNTYPE_WGT_DATA_TYPE_Desc")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE")]
        public override string DataType
        {
            get 
            {
                // With no type information yet, an empty string is shown instead of a type name.
                if(m_sp.DataTypeInfo == null)
                    return "";
				// The name is shown through SQLIdentifierFormatter while the setter stores the raw
				// text, so a value read back can differ from the value written; DataTypeSchema and
				// Name behave the same way.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeInfo.GetTypeName()) ;
            }
            set 
            {
                m_sp.DataTypeInfo.SetTypeName(value);
            }
        }

        [Browsable(false)]
        [Editor(typeof(string), typeof(string))]
        [Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc")]
        [DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA")]
        [Category("UDFRTNTYPE_WGT_GENERAL")]
        public override string DataTypeSchema
        {
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema);
            }
            set
            {
                m_sp.DataTypeSchema = value ;
            }
        }
        
	    /// <summary>
	    /// Length, precision and scale pass straight to the parameter object's accessors; this
	    /// class adds no range checks of its own.
	    /// </summary>
	    [Editor(typeof(int), typeof(int))]
        [DisplayName("UDFRTNTYPE_WGT_LENGTH")]
		[Description("UDFRTNTYPE_WGT_LENGTH_Desc")]
		[Category("UDFRTNTYPE_WGT_GENERAL")]
	    public override int Length
	    {
		    get
		    {				
			    return m_sp.GetLength();
		    }
		    set
		    {                
			    m_sp.SetLength( value );
		    }
	    }
        
	    [Description("UDFRTNTYPE_WGT_PRECISION_Desc")]
        [Editor(typeof(int), typeof(int))]
        [DisplayName("UDFRTNTYPE_WGT_PRECISION")]
		[Category("UDFRTNTYPE_WGT_GENERAL")]
	    public override int Precision
	    {
		    get
		    {						
			    return m_sp.GetPrecision();
		    }
		    set
		    {               
			    m_sp.SetPrecision( value );
		    }
	    }

	    [Editor(typeof(int), typeof(int))]
        [Description("UDFRTNTYPE_WGT_SCALE_Desc")]
        [DisplayName("UDFRTNTYPE_WGT_SCALE")]
		[Category("UDFRTNTYPE_WGT_GENERAL")]
	    public override int Scale
	    {
		    get
		    {				
			    return m_sp.GetScale();
		    }
		    set
		    {                
			    m_sp.SetScale(value);
		    }
	    }
        
	    /// <summary>
	    /// Hidden from the grid, but still readable and writable in code, and registered as a
	    /// command in AddPropertyCommands.
	    /// </summary>
	    [Description("UDFRTNTYPE_WGT_BINARY_DATA_Desc")]		
		[TypeConverter(typeof(System.Boolean))]
		[DisplayName("UDFRTNTYPE_WGT_BINARY_DATA")]
		[Category("UDFRTNTYPE_WGT_GENERAL")]
        [Browsable(false)]
	    public override bool IsBinaryData
	    {
		    get
		    {				
			    return m_sp.GetIsBinaryData();
		    }
		    set
		    {              
			    m_sp.SetIsBinaryData(value) ;
		    }
	    }

        /// <summary>
        /// Its DisplayName key matches the units branch of QueryListBox, which offers bytes,
        /// megabytes and gigabytes.
        /// </summary>
        [TypeConverter(typeof(PropertyList))]
		[Description("UDFRTNTYPE_WGT_UNITS_Desc")]	
		[Category("UDFRTNTYPE_WGT_GENERAL")]
		[DisplayName("UDFRTNTYPE_WGT_UNITS")]
        [Browsable(false)]
	    public override string Units
	    {
		    get
		    {				
			    return m_sp.GetUnits();
		    }
		    set
		    {              
			    m_sp.SetUnits(value) ;
		    }
	    }
	    [Editor(typeof(string), typeof(string))]
		[Description("UDFRTNTYPE_WGT_COMMENT_Desc")]
		[Category("UDFRTNTYPE_WGT_GENERAL")]
		[DisplayName("UDFRTNTYPE_WGT_COMMENT")]
        [Browsable(false)]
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
	    [Category("UDFRTNTYPE_WGT_GENERAL")]
	    [Description("UDFRTNTYPE_WGT_COLUMN_NAME_Desc")]
	    [DisplayName("UDFRTNTYPE_WGT_COLUMN_NAME")]
	    [Browsable(true)]
	    [Editor(typeof(string), typeof(string))]
	    public override string Name
	    {
		    get
		    {				
		        return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
		    }
            set
            {               
                m_sp.Name = value;
            }
        }
        #endregion 
     
        #region SP Parameter properties
        /// <summary>
        /// Chooses between giving an SQL type and a reference type; QueryListBox supplies both
        /// options under this same key.
        /// </summary>
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
	    [TypeConverter(typeof(PropertyList))]		
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
	    public override string DataTypeStyle
	    {
		    get
		    {
		       return m_sp.GetDataParaStyle();
		    }
		    set
		    {		
			    m_sp.SetDataParaStyle(value);
		    }
	    }

	    /// <summary>
	    /// QueryListBox offers text or byte as the reference kind for this property.
	    /// </summary>
	    [TypeConverter(typeof(PropertyList))]		
		[Category("IDS_PARAM_REF")]
        [DisplayName("IDS_PARAM_REF_TYPE")]
		[Description("IDS_PARAM_REF_TYPE_DESC")]
	    public override string References_Type
	    {
		    get
		    {				
			    return m_sp.GetReferencesType() ;
		    }
		    set
		    {				
			    m_sp.SetReferencesType(value);
		    }
	    }

	    [TypeConverter(typeof(System.Boolean))]
	    [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]		
		[Category("IDS_PARAM_REF")]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
	    public override bool References_DefaultNull
	    {
		    get
		    {				
			    return m_sp.GetDefaultToNull() ;
		    }
		    set
		    {                
			    m_sp.SetDefaultToNull(value);
		    }
	    }

	    [Editor(typeof(int), typeof(int))]
		[Description("TABCOLS_WGT_START_INDEX_Desc")]		
		[Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
	    public override int StartIndex
	    {
		    get
		    {				
			    return m_sp.GetStartIndex();
		    }
		    set
		    {                
			    m_sp.SetStartIndex(value);			
		    }
	    }
       
	    /// <summary>
	    /// Time qualifier, storage and reserve map one to one onto the parameter object's
	    /// accessors, and the values are passed on exactly as entered.
	    /// </summary>
	    [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
	    [Editor(typeof(string), typeof(string))]
		[Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
		[Category("SPPARAM_WGT_GENERAL")]
	    public override string TimeQualifier
	    {
		    get
		    {				
			    return m_sp.GetTimeQualifier();
		    }
		    set
		    {                
			    m_sp.SetTimeQualifier(value);
		    }
	    }
	   
		
	    [Category("SPPARAM_WGT_GENERAL")]
	    [Editor(typeof(string), typeof(string))]
	    [DisplayName("TABCOLS_WGT_Storage")]
		[Description("TABCOLS_WGT_Storage_Desc")]
	    public override string Storage
	    {
		    get
		    {				
			    return m_sp.GetStorage();
		    }
		    set
		    {                
			    m_sp.SetStorage(value);
		    }
	    }

	    [DisplayName("TABCOLS_WGT_Reserve")]
        [Editor(typeof(int), typeof(int))]
		[Description("TABCOLS_WGT_Reserve_Desc")]		
		[Category("SPPARAM_WGT_GENERAL")]
	    public override int Reserve
	    {
		    get
		    {				
			    return m_sp.GetReserve();
		    }
		    set
		    {                
			    m_sp.SetReserve(value); 			
		    }
	    }

	    /// <summary>
	    /// This overload the propBag's QueryListBox function 
	    /// to outsource the querytors to the extended property objects.
	    /// If the mention PropertyObject provides a querytor to the 
	    /// givin property name, the querytor will be called and its result
	    /// will be returned, otherwise it behaves just like the propBag.QueryListBox
	    /// </summary>
	    /// <param name="whichProp">propertyname</param>
	    /// <returns></returns>
	    public override object QueryListBox(string whichProp)
	    {		
		    // Built at the start but returned only for the data type. The other branches return
		    // string arrays, and the fallback returns whatever CheckWithTheSubClass gives, so
		    // callers must handle a ListBox, a string array or null.
		    ListBox resultListBox = new ListBox() ;
            // whichProp is compared with localized display text, so matching depends on the
            // current resource strings and is case sensitive.
            if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_DATA_TYPE")))
            {
                List<string> dtypess = base.vsConnInst.GetSupportedDataTypes();
                // Sorting happens before filtering; List.Remove keeps the order of the remaining
                // items, so the dropdown stays sorted.
                dtypess.Sort();
                RemoveUnSupportedTypes(ref dtypess);
                resultListBox.Items.AddRange(dtypess.ToArray());
                return resultListBox;
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_REF_TYPE")))
            {
                return new string[] { CNLS.loadString("IDS_PARAM_REF_TEXT"), CNLS.loadString("IDS_PARAM_REF_BYTE") };
            }
            if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_UNITS")))
            {
                return new string[] { CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") };
            }
            if (whichProp.Equals(CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE")))
            {
                return new string[] { CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF") };
            }
			// A property not matched above falls through to the subclass hook, which in this class
			// returns null.
			return CheckWithTheSubClass(whichProp) ;
	    }

	    /// <summary>
	    /// Filters by the connection's feature flags, and leaves the list untouched when there is
	    /// no connection. Each long type is tested in both spellings, with and without a space,
	    /// since the list may hold either. Remove drops only the first match, so a name present
	    /// twice keeps one copy.
	    /// </summary>
	    private void RemoveUnSupportedTypes(ref System.Collections.Generic.List<string> Itemobj)
	    {
		    if(base.VsConnInst != null)
		    {
				if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.LONGVARCHAR))
				{
					if (Itemobj.Contains("LONGVARCHAR"))
						Itemobj.Remove("LONGVARCHAR");
					if (Itemobj.Contains("LONG VARCHAR"))
						Itemobj.Remove("LONG VARCHAR");
				}
				if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.LONGVARGRAPHIC))
				{
					if (Itemobj.Contains("LONGVARGRAPHIC"))
						Itemobj.Remove("LONGVARGRAPHIC");
					if (Itemobj.Contains("LONG VARGRAPHIC"))
						Itemobj.Remove("LONG VARGRAPHIC");
				}
				if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.DATALINK))
				{
					if (Itemobj.Contains("DATALINK"))
						Itemobj.Remove("DATALINK");
				}
				// The ROW_TYPE flag is the one that governs removal of ROWID.
				if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.ROW_TYPE))
				{
					if (Itemobj.Contains("ROWID"))
						Itemobj.Remove("ROWID");
				}
				// When the connection does not report SERIAL support, the method returns here and
				// the serial and large-object types stay in the list. When it does report support,
				// SERIAL, SERIAL8, TEXT, BYTE, CLOB and BLOB are all removed. Any check added
				// below this line runs only in the supported case.
				if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.SERIAL))
					return;
				if (Itemobj.Contains(VSDataType.SQL_TYPE_SERIAL))
					Itemobj.Remove(VSDataType.SQL_TYPE_SERIAL);
				if (Itemobj.Contains(VSDataType.SQL_TYPE_SERIAL8))
					Itemobj.Remove(VSDataType.SQL_TYPE_SERIAL8);
				if (Itemobj.Contains(VSDataType.SQL_TYPE_TEXT))
					Itemobj.Remove(VSDataType.SQL_TYPE_TEXT);
				if (Itemobj.Contains(VSDataType.SQL_TYPE_BYTE))
					Itemobj.Remove(VSDataType.SQL_TYPE_BYTE);
				if (Itemobj.Contains(VSDataType.SQL_TYPE_CLOB))
					Itemobj.Remove(VSDataType.SQL_TYPE_CLOB);
				if (Itemobj.Contains(VSDataType.SQL_TYPE_BLOB))
					Itemobj.Remove(VSDataType.SQL_TYPE_BLOB);
		    }
	    }

        /// <summary>
        /// Hook that lets subclasses answer dropdown queries this class does not match; here it
        /// answers none.
        /// </summary>
        protected override object CheckWithTheSubClass(string whichProp)
        {
            return null;
        }
        #endregion Override Interface Member Function

        #region Override Functions
        /// <summary>
        /// Registers commands by property name string, so each string must match a property name
        /// exactly; renaming a property leaves its command pointing at a name that no longer
        /// exists.
        /// </summary>
        public override void AddPropertyCommands()
        {
            // Any exception stops the remaining registrations, including
            // AddSubClassPropertyCommands, and is swallowed, so a partial command list raises no
            // error.
            try
            {
                // Add some commands to property bag
                this.PropertyCommands.Add(new PropertyCommand("Length", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                this.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                this.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                this.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Units", true, false));
                this.PropertyCommands.Add(new PropertyCommand("StartIndex", true, false));
                this.PropertyCommands.Add(new PropertyCommand("TimeQualifier", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Storage", true, false));
                this.PropertyCommands.Add(new PropertyCommand("Reserve", true, false));
                this.PropertyCommands.Add(new PropertyCommand("References_Type", true, false));
                this.PropertyCommands.Add(new PropertyCommand("References_DefaultNull", true, false));   
                this.PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
                // Runs last, so subclass commands are added after the base set.
                AddSubClassPropertyCommands();
           }
            catch (Exception)
            {
            }


        }
        #endregion 
  
}
}
