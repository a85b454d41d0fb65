/*
 * Adapts a user-defined function parameter object to a Windows Forms property grid. Most visible
 * properties read and write straight through to the wrapped UDFParameter held in m_sp, and names,
 * type schemas and data types pass through SQLIdentifierFormatter on the way out. The data type is
 * read and written through the parameter's vsHelpers mapping rather than a plain field. When the
 * grid asks for choices, QueryListBox either builds the data type list from the connection, sorts
 * it and strips the types the server's provider features rule out, or returns a fixed three-item
 * size unit list. A new parameter built from a connection starts as VARCHAR of the default length,
 * while one built from an existing parameter keeps its own values.
 */
namespace IBM.Data.Tools.Provider.DB2
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using Microsoft.VisualStudio.Data;

	using IBM.Data.Tools;
	using IBM.Data.Tools.Property;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.DataType.Common;

	public class UDFParamPropertiesDB2 : UDFParamProperties
	{
		#region Fields
		/// <summary>
		/// Wrapped parameter that every general grid property reads and writes, so those properties
		/// keep no values of their own.
		/// </summary>
		protected UDFParameter m_sp = null;

		private static int IntCounter;

		public String[] dtypes = db2vcmui.nongui.DataTypes.Names;
		#endregion

		#region Constructors
		/// <summary>
		/// Wraps an existing parameter as it is, with no defaults applied, so the grid shows the
		/// parameter's current values.
		/// </summary>
		public UDFParamPropertiesDB2(UDFParameter param): base()
		{
			m_sp = param;
		}

		/// <summary>
		/// Constructor requires a VS Connection.
		/// This will be used to build a new SP param
		/// </summary>
		/// <param name="vsConn"></param>
		public UDFParamPropertiesDB2(VSConnection vsConn): base(vsConn)
		{
			// The parameter must be created before InitDefaultValues runs, because the defaults
			// are written through m_sp and would fail on a null reference otherwise.
			m_sp = new UDFParameter(vsConn, false);
			InitDefaultValues();
		}

		/// <summary>
		/// Defaults go through the public DataType and Length setters, so they reach m_sp by the
		/// same path as edits made in the grid.
		/// </summary>
		private void InitDefaultValues()
		{
			DataType = VSDataType.SQL_TYPE_VARCHAR;
			Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
		}
		#endregion

		#region Public Properties

		[Browsable(false)]
		public override IParameter ContainedObject
		{
			get
			{
				return m_sp;
			}
			set
			{
				// The cast throws InvalidCastException for an IParameter that is not a
				// UDFParameter, while null is stored as it is.
				m_sp = (UDFParameter) value;
			}
		}

		// This is used for the category general
		// The rest of the default properties are sub-classed

		[Category("UDFPARAM_WGT_GENERAL"), Editor(typeof(string),typeof(string)),
		DisplayName("UDFPARAM_WGT_COLUMN_NAME"), Description("UDFPARAM_WGT_COLUMN_NAME_Desc")]
		public override string Name
		{
			// The getter returns the formatted identifier while the setter stores the text as
			// typed, so a value read back may differ from the one written.
			get { return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name); }
			set { m_sp.Name = value; }
		}	

		[Category("UDFPARAM_WGT_GENERAL")]
		[Editor(typeof(PropertyCombo),typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("UDFPARAM_WGT_DATA_TYPE"),
		Description("UDFPARAM_WGT_DATA_TYPE_Desc")]
		public override string DataType
		{
			get
			{
				// vsHelpers.adoNETDataType isn't getting set
				if (m_sp.vsHelpers == null)
					return "";
				else
					return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.vsHelpers.MapDataType());
			}
			set
			{
				// The chosen type name is handed to the mapping helper rather than stored
				// directly, and the getter reads it back through the same helper.
				m_sp.vsHelpers.MapDataType(value);
			}
		}

		[Category("UDFPARAM_WGT_GENERAL"),Editor(typeof(string),typeof(string)),DisplayName("UDFPARAM_WGT_DATA_TYPE_SCHEMA"),
		Description("UDFPARAM_WGT_DATA_TYPE_SCHEMA_Desc")]
		public override string DataTypeSchema
		{
			// Like Name, the schema is formatted for display on read but stored unformatted on
			// write.
			get{return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema);}
			set{m_sp.DataTypeSchema = value;}
		}


		[Category("UDFPARAM_WGT_GENERAL"), Editor (typeof(int), typeof (int)),DisplayName("UDFPARAM_WGT_LENGTH"),
		Description("UDFPARAM_WGT_LENGTH_Desc")]
		public override int Length
		{
			get{return m_sp.Length;}
			set{m_sp.Length = value;}
		}

		[Category("UDFPARAM_WGT_GENERAL"), Editor(typeof(int),typeof(int)), DisplayName("UDFPARAM_WGT_PRECISION"), 
		Description("UDFPARAM_WGT_PRECISION_Desc")]
		public override int Precision
		{
			get{return m_sp.Precision;}
			set{m_sp.Precision = value;}
		}

		[Category("UDFPARAM_WGT_GENERAL"), Editor(typeof(int),typeof(int)), DisplayName("UDFPARAM_WGT_SCALE"), 
		Description("UDFPARAM_WGT_SCALE_Desc")]
		public override int Scale
		{
			get{return (m_sp.Scale);}
			set{m_sp.Scale = value;}
		}

		[Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_BINARY_DATA"),
		TypeConverter(typeof(bool)),
		Description("UDFPARAM_WGT_BINARY_DATA_Desc")]
		public override bool IsBinaryData
		{
			get{return (m_sp.IsForBitData);}
			set{m_sp.IsForBitData = value;}
		}

		[Category("UDFPARAM_WGT_GENERAL"), DisplayName("UDFPARAM_WGT_UNITS"),
		TypeConverter(typeof(PropertyList)),
		Browsable(true), 
		Description("UDFPARAM_WGT_UNITS_Desc")]
		public override string Units
		{
			get{return (m_sp.Units);}
			// Setting units goes through alterparam instead of a plain assignment, while the
			// getter reads the Units value directly.
			set{m_sp.alterparam(value);}
		}
		
		// for the COMMENT
		[Category("UDFPARAM_WGT_GENERAL"), Editor(typeof(string),typeof(string)),
		DisplayName("UDFPARAM_WGT_COMMENT"), Description("UDFPARAM_WGT_COMMENT_Desc"), 
		Browsable(false)]
		public override string Comment
		{
			get{return (m_sp.Comment);}
			set{m_sp.Comment = value;}
		}

		[Browsable(false)]
		private string getNextName()
		{
			IntCounter++;
			return CNLS.loadString("SP_DEFAULT_PARAM_NAME") + IntCounter;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns a different kind of object for each property: a filled ListBox for the data
		/// type, a plain string array for units, and otherwise whatever CheckWithTheSubClass gives,
		/// which is null here. whichProp is compared with the localized display names, so it must
		/// be the text loaded through CNLS and not the property's code name.
		/// </summary>
		public override object QueryListBox(string whichProp)
		{
			ListBox ParamList = new ListBox();
			// if its the dtypes
			if(whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_DATA_TYPE")))
			{
				// Sorting happens before filtering, and removals keep the order, so the grid lists
				// the remaining types in sorted order.
				List<string> array = vsConnInst.GetSupportedDataTypes();
				array.Sort();
				AdjustDataTypeList(ref array);

				ParamList.Items.AddRange(array.ToArray());
				return ParamList;
			}
			else if(whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_UNITS")))
			{
				// Fixed order of bytes, megabytes, gigabytes, each loaded as a localized string.
				string[] items = new String[3];
				items[0] = CNLS.loadString("BYTES");
				items[1] = CNLS.loadString("MEGA_BYTES");
				items[2] = CNLS.loadString("GIGA_BYTES");
				return items;
			}
		
			return CheckWithTheSubClass(whichProp);
		}

		/// <summary>
		/// Removes unsupported datatypes based on ProviderFeature
		/// </summary>
		private void AdjustDataTypeList(ref List<string> dataTypeList)
		{
			// With no connection the list is left unfiltered.
			if(VsConnInst != null) 
			{
				if(!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_LONG_VARCHAR_TYPE))
				{
					// The type may be reported with or without a space. When the unspaced form is
					// absent, the spaced form is removed, and List.Remove just returns false if
					// neither form is there. For example, the list CHAR, LONG VARCHAR, VARCHAR
					// becomes CHAR, VARCHAR when the feature is unsupported.
					if(dataTypeList.Contains("LONGVARCHAR"))
						dataTypeList.Remove("LONGVARCHAR");
					else
						dataTypeList.Remove("LONG VARCHAR");
				}

				if(!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_LONG_VARGRAPHIC_TYPE))
				{
					if(dataTypeList.Contains("LONGVARGRAPHIC"))
						dataTypeList.Remove("LONGVARGRAPHIC");
					else
						dataTypeList.Remove("LONG VARGRAPHIC");
				}

				if(!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_DATALINK_TYPE))
					dataTypeList.Remove("DATALINK");

				if(!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_ROWID_TYPE))
					dataTypeList.Remove("ROWID");

				// Unlike the checks above, removal here happens when the feature is supported: it
				// narrows the types a function parameter may use by dropping the six types named
				// by these constants.
				if(VsConnInst.IsFeatureSupported(ProviderFeature.LIMITED_UDF_PARAM_TYPES))
				{
					dataTypeList.Remove(VSDataType.SQL_TYPE_SERIAL);
					dataTypeList.Remove(VSDataType.SQL_TYPE_SERIAL8);
					dataTypeList.Remove(VSDataType.SQL_TYPE_TEXT);
					dataTypeList.Remove(VSDataType.SQL_TYPE_BYTE);
					dataTypeList.Remove(VSDataType.SQL_TYPE_CLOB);
					dataTypeList.Remove(VSDataType.SQL_TYPE_BLOB);
				}
			}
		}

		#endregion

		#region Protected methods
		/// <summary>
		/// This class adds no further list-backed properties, so any property other than data type
		/// and units gets null from QueryListBox.
		/// </summary>
		protected override object CheckWithTheSubClass(string whichProp)
		{
			return null;
		}
		#endregion

		/// <summary>
		/// Adds and initializes PropertyCommand instances to the PropertyCommands collection
		/// </summary>
		public override void AddPropertyCommands()
		{
			try
			{
				// Registers one command per grid property by its code name, then
				// AddSubClassPropertyCommands may append more after these.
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
			catch(Exception)
			{
			}
		}


		#region Event handlers


		#region DataType property handlers

		[Description("IDS_PARAM_SPECIFY_DTYPE_DESC"), DisplayName("IDS_PARAM_SPECIFY_DTYPE"),
		Category("SPPARAM_WGT_GENERAL"),
		TypeConverter(typeof(PropertyList)), Browsable(false)]
		public string DataTypeStyle
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
		

		[Category("IDS_PARAM_LIKE"), DisplayName("IDS_PARAM_LIKE_OWNER"),
		Editor(typeof(PropertyCombo),typeof(System.Drawing.Design.UITypeEditor)), 
		Description("IDS_PARAM_LIKE_OWNER_DESC"),Browsable(false)]
		public string Like_OwnerName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[Category("IDS_PARAM_LIKE"), DisplayName("IDS_PARAM_LIKE_TABLE"),
		Editor(typeof(PropertyCombo),typeof(System.Drawing.Design.UITypeEditor)), Description("IDS_PARAM_LIKE_TABLE_DESC")]
		[Browsable(false)]
		public string Like_TableName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[Category("IDS_PARAM_LIKE"), DisplayName("IDS_PARAM_LIKE_COL"),
		Editor(typeof(PropertyCombo),typeof(System.Drawing.Design.UITypeEditor)), 
		Description("IDS_PARAM_LIKE_COL_DESC"), Browsable(false)]
		public string Like_ColumnName
		{
			get{  return null;}
			set
			{
			}
		}
		#endregion
		
		#region References Properties
		
		[Category("IDS_PARAM_REF"), DisplayName("IDS_PARAM_REF_TYPE"),
		Description("IDS_PARAM_REF_TYPE_DESC"), Browsable(false),
		TypeConverter(typeof(PropertyList))]
		public string References_Type
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[Category("IDS_PARAM_REF"), DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL"),
		Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC"), Browsable(false),
		TypeConverter(typeof(bool))]
		public bool References_DefaultNull
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		#endregion

		#region Default Value

		[Category("SPPARAM_WGT_GENERAL"), DisplayName("SP_IDS_DEFAULT_VALUE"),
		Description("SP_IDS_DEFAULT_VALUE_DESC"),Editor(typeof(string),typeof(string))]
		[Browsable(false)]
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



		#endregion


		#region Identity Default Values

		[Category("SPPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_START_INDEX"),
		Description("TABCOLS_WGT_START_INDEX_Desc"),Editor(typeof(int),typeof(int))]
		[Browsable(false)]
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
		
		[Category("SPPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_TIME_QUALIFIER"),
		Description("TABCOLS_WGT_TIME_QUALIFIER_Desc"),Editor(typeof(string),typeof(string))]
		[Browsable(false)]
		public string TimeQualifier
		{
			get{return null;}
			set{}
		}

		[Category("SPPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_Storage"),
		Description("TABCOLS_WGT_Storage_Desc"),Editor(typeof(string),typeof(string))]
		[Browsable(false)]
		public string Storage
		{
			get{return null;}
			set{}
		}

		[Category("SPPARAM_WGT_GENERAL"), DisplayName("TABCOLS_WGT_Reserve"),
		Description("TABCOLS_WGT_Reserve_Desc"),Editor(typeof(int),typeof(int))]
		[Browsable(false)]
		public int Reserve
		{
			get{return 0;}
			set{}
		}
		#endregion


		#endregion


	}
}
