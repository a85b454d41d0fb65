/*
 * Exposes a DB2 column to a property grid. Every overridden property reads from or writes straight
 * through to the DB2Column held in m_col, so edits in the grid change the column model itself. The
 * constructor creates that column, applies the defaults and then clears the name. QueryListBox
 * picks the drop-down content by comparing the requested property against localized display names.
 * Anything it does not handle goes to CheckWithTheSubClass. AddPropertyCommands registers all
 * eighteen column properties in PropertyCommands.
 */
namespace IBM.Data.Tools.Provider.DB2
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using Microsoft.VisualStudio.Data;
	using IBM.Data.DB2;
	using IBM.Data.Tools.GUI.Widgets;
	using IBM.Data.Tools.Property;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.Provider.Common;
	using IBM.Data.Tools.Provider.DB2;
	using IBM.Data.Tools.DataType.Common;
	using IBM.Data.Tools.DataType.DB2;
	using IBM.Data.Tools.Utilities.Common;

    /// <summary>
    ///  Implements "IColumn" and extends "TableColumnProperties" to support attributes of a table's columns
    /// </summary>
    public class TableColumnPropertiesDB2 	: TableColumnProperties 
    {
		/// <summary>
		/// Backing column for every property in this class; it is replaced through ContainedObject,
		/// whose cast means only a DB2Column (or subclass) can be stored.
		/// </summary>
		protected DB2Column				m_col;
		public ArrayList compatibleDTypes_Int;
		public ArrayList compatibleDTypes_Decimal;
		public ArrayList compatibleDTypes_Float;
		public ArrayList compatibleDTypes_Char;
		public ArrayList compatibleDTypes_Graphic;
		public ArrayList compatibleDTypes_Binary;
		public ArrayList compatibleDTypes_Date;

        public TableColumnPropertiesDB2(VSConnection vsConn) : base(vsConn)
        {
			// The column must exist before setDefaults runs, because each default is written
			// through a property setter into m_col and would hit a null reference otherwise.
			m_col = new DB2Column(vsConn);
					
			// defaults
			setDefaults();

			// The name is cleared after the defaults, so a new column starts with an empty name;
			// getDefaultColumnName is not called here.
			m_col.Name = "";
		}

		/// <summary>
		/// convenience method for default column values
		/// </summary>
		protected virtual void setDefaults()
		{
			// The DataType setter calls m_col.dtObj.Name without a null check, so this default
			// relies on the new DB2Column already having a data type object.
			DataType = VSDataType.SQL_TYPE_VARCHAR; 
			Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
			// bug 6214: allow nulls is set to true by default
			AllowNulls = true;
		}



        ///<summary>
        ///generate a default column name
        ///</summary>

        private static int dm = 0;
		[Browsable(false)]
		private string getDefaultColumnName()
		{
			// dm is static, so numbering is shared by every instance in the process and is
			// incremented before use: the first call yields the DEFAULT_COL_NAME text followed by
			// 1, the second by 2, and so on.
			dm++;
			return CNLS.loadString("DEFAULT_COL_NAME") + dm;
		}

		#region IColumn Members

        ///<summary>
        ///returns or sets the data object that is associated with this instance.
        ///</summary>
        [Browsable(false)]
		public override IColumn ContainedObject
		{
			get { return m_col; }
			// Throws InvalidCastException for any IColumn that is not a DB2Column.
			set { m_col = (DB2Column)value;  }
		}


        ///<summary>
        /// Name of an instance
        ///</summary>
        [Editor(typeof(String), typeof(String))]
        [DisplayName("TABCOLS_WGT_COLUMN_NAME")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Description("TABCOLS_WGT_COLUMN_NAME_Desc")]
        public override String Name
		{
			get 
			{
				// The getter returns the identifier as formatted by SQLIdentifierFormatter, while
				// the setter stores the raw value, so reading back may not give exactly the text
				// that was set.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_col.Name);
			}
			set 
			{ 
				m_col.Name = value;
			}
		}

        ///<summary>
        /// Indicates the data type of an instance
        ///</summary>
        [DisplayName("TABCOLS_WGT_DATA_TYPE")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Description("TABCOLS_WGT_DATA_TYPE_Desc")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        public override String DataType
		{
			get 
			{  
				// Only the getter guards against a missing data type object. The setter below
				// dereferences dtObj directly.
				if (m_col.dtObj == null) 
					return ""; //an empty string that will be the combo box text until populated
				else
					return SQLIdentifierFormatter.FormatUserIdentifier(m_col.dtObj.Name());
			}
			set 
			{
				m_col.dtObj.Name(value);
			}
		}

        ///<summary>
        /// Indicates the comment of an instance
        ///</summary>
		[Category("TABCOLS_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_COMMENT")]
        [Description("TABCOLS_WGT_COMMENT_Desc")]
        [Editor(typeof(String), typeof(String))]
        public override String Comment
		{
			get 
			{  
				return m_col.Comment; 
			}
			set 
			{
				m_col.Comment = value;
			}
		}

        ///<summary>
        /// Indicates whether or not an instance will let its member accept nulls
        ///</summary>
        [DisplayName("TABCOLS_WGT_ALLOW_NULLS")]
        [Description("TABCOLS_WGT_ALLOW_NULLS_Desc")]
        [TypeConverter(typeof(Boolean))]
        [Category("TABCOLS_WGT_GENERAL")]
        public override bool AllowNulls
		{
			get 
			{  
				return m_col.getNullIndicator();	
			}
			set 
			{
				m_col.setNullIndicator(value);
			}
		}

        ///<summary>
        ///   sets or retreives a property that indicates whether or not an instance will be primary key
        ///</summary>
		[Category("TABCOLS_WGT_GENERAL")]
		[DisplayName("TABCOLS_WGT_PKEY")]
		[TypeConverter(typeof(Boolean))]
		[Description("TABCOLS_WGT_PKEY_Desc")]
        public override bool IsPrimaryKey
		{
			get 
			{  
				return m_col.getPKey();	
			}
			set 
			{
				m_col.setPKey(value);
			}
		}

        ///<summary>
        ///sets or retrieves an indicator to specify whether or not the data of a column is binary
        /// </summary>
        [DisplayName("TABCOLS_WGT_BINARY_DATA")]
        [TypeConverter(typeof(Boolean))]
        [Description("TABCOLS_WGT_BINARY_DATA_Desc")]
        [Category("TABCOLS_WGT_GENERAL")]
        public override bool IsBinaryData
		{
			get 
			{
				return m_col.getBinaryData();	
			}
			set 
			{
				m_col.setBinaryData(value);
			}
		}

        ///<summary>
        ///   - type bool 
        /// sets or retrieves the "Is Persisted" property
        /// </summary>
        [DisplayName("TABCOLS_WGT_IS_PERSISTED")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [TypeConverter(typeof(Boolean))]
        [Description("TABCOLS_WGT_IS_PERSISTED_Desc")]
        public override bool IsPersisted
		{
			get 
			{
				return m_col.getPersist();	
			}
			set 
			{
				m_col.setPersist(value);
			}
		}

        ///<summary>
        ///   - type boolean 
        /// sets the IsIdentity indicator to the property
        ///</summary>
        [TypeConverter(typeof(Boolean))]
        [Description("TABCOLS_WGT_IS_IDENTITY_Desc")]
        [DisplayName("TABCOLS_WGT_IS_IDENTITY")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        public override bool IsIdentity
		{
			get 
			{
				return m_col.getIdentity();	
			}
			set 
			{
				m_col.setIdentity(value);
			}
		}

        ///<summary>
        /// Indicates the schema name of the data type of an instance
        ///</summary>
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(String), typeof(String))]
        [Description("TABCOLS_WGT_DATATYPE_SCHEMA_Desc")]
        [DisplayName("TABCOLS_WGT_DATATYPE_SCHEMA")]
        public override string DataTypeSchema
		{
			// Same asymmetry as Name: formatted on read, stored unformatted on write.
			get { return SQLIdentifierFormatter.FormatUserIdentifier(m_col.DataTypeSchema); }
			set { m_col.DataTypeSchema = value; }
		}

        ///<summary>
        /// Indicates the length of the data type of an instance
        ///</summary>
        [DisplayName("TABCOLS_WGT_LENGTH")]
        [Editor(typeof(int), typeof(int))]
        [Category("TABCOLS_WGT_GENERAL")]
        [Description("TABCOLS_WGT_LENGTH_Desc")]
        public override int Length
		{
			get 
			{  
				return m_col.getLength();	
			}
			set 
			{
				m_col.setLength(value);
			}
		}

        ///<summary>
        /// Indicates the precision size of the data type of an instance
        ///</summary>
		[Category("TABCOLS_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_PRECISION")]
        [Description("TABCOLS_WGT_PRECISION_Desc")]
        [Editor(typeof(int), typeof(int))]
        public override int Precision
		{
			get 
			{  
				return m_col.getPrecision();	
			}
			set 
			{
				m_col.setPrecision(value);
			}
		}

        ///<summary>
        /// Indicates the scale factor of the data type of an instance
        ///</summary>
        [DisplayName("TABCOLS_WGT_SCALE")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [Description("TABCOLS_WGT_SCALE_Desc")]
        public override int Scale
		{
			get 
			{  
				return m_col.getScale();	
			}
			set 
			{
				m_col.setScale(value);
			}
		}

        ///<summary>
        ///   - type int 
        ///sets the  "NumRowsToPersist" property, that is, the number the values to persist
        ///</summary>
        [Editor(typeof(int), typeof(int))]
        [Description("TABCOLS_WGT_NUM_TO_PERSIST_Desc")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [DisplayName("TABCOLS_WGT_NUM_TO_PERSIST")]
        public override int NumRowsToPersist
		{
			get 
			{
				return m_col.getNumRowsToPersist();
			}
			set 
			{
				m_col.setNumRowsToPersist(value);
			}
		}

        ///<summary>
        ///   sets or retreives the Formula property against which a column will be evaluvated as it is computed
        ///</summary>
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Description("TABCOLS_WGT_FORMULA_Desc")]
        [DisplayName("TABCOLS_WGT_FORMULA")]
        [Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
        public override string Formula
		{
			get 
			{
				return m_col.getFormula();	
			}
			set 
			{
				m_col.setFormula(value);
			}
		}

        ///<summary>
        ///   sets the "DefaultValue" property 
        ///</summary>
        [DisplayName("TABCOLS_WGT_DEFAULT_VALUE")]
        [Editor(typeof(String), typeof(String))]
        [Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
        [Description("TABCOLS_WGT_DEFAULT_VALUE_Desc")]
        public override string DefaultValue
		{
			get 
			{  
				return m_col.getDefaultValue(); 
			}
			set 
			{
				m_col.setDefaultValue(value);
			}
		}

        ///<summary>
        /// "Identity Increment" property  
        ///</summary>
        [Description("TABCOLS_WGT_IDENTITY_INCREMENT_Desc")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [Editor(typeof(int), typeof(int))]
        [DisplayName("TABCOLS_WGT_IDENTITY_INCREMENT")]
        public override int IdentityIncrement
		{ 
			get 
			{
				return m_col.getIDInc();
			}
			set 
			{
				m_col.setIDInc(value);
			}
		}

        ///<summary>
        /// "Inital Identity Value"" property  
        ///</summary>
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [Description("TABCOLS_WGT_IDENTITY_SEED_Desc")]
        [Editor(typeof(int), typeof(int))]
        [DisplayName("TABCOLS_WGT_IDENTITY_SEED")]
        public override int IdentitySeed
		{ 
			get 
			{
				return m_col.getSeed();
			}
			set 
			{
				m_col.setSeed(value);
			}
		}
	
        ///<summary>
        /// Sets or retrieves the "Units" property of an instance
        ///</summary>
        [DisplayName("TABCOLS_WGT_UNITS")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Description("TABCOLS_WGT_UNITS_Desc")]
        [TypeConverter(typeof(PropertyList))]
        public override string Units
		{ 
			get 
			{
				return m_col.getUnits();
			}
			set 
			{
				m_col.setUnits(value);
			}
		}

        ///<summary>
        ///   - ListBox 
        ///"QueryListBox" - it sets a list box into columns data type and creates different types of column compatiable list for 
        ///the Units and default value column in order to get users benefit to do less typing at the time of data entry
        ///</summary>
        public override object QueryListBox(String whichProp)
		{

			ListBox lb = new ListBox();

			// Properties are matched by their localized display text from CNLS, so these keys must
			// stay the same as the DisplayName keys on the properties above. The data type branch
			// is tested first, before any identity check.
			if(whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
			{ // datatype

				// if action == CREATE, display all available data types for the current RDBMS
				// This must be setup beforehand, for the appropriate section, like
				// in other Database Providers listed
				// otherwise, if action == ALTER, just display the current data type.
				if(m_col.action == DB2Column.ACTION_FLAG.CREATE)
				{
					String[] dataTypes;
					// Tracks whether the provider returned any equivalent types; if it returned
					// null or an empty array, the full supported list is used instead.
					bool dtExist = false;

					if(this.vsConnInst.IsFeatureSupported(ProviderFeature.DataTypes))
					{
						// Equivalent types are looked up from the column's current DataType, so
						// the offered choices depend on the type already selected.
						dataTypes = vsConnInst.GetEquivalentTypes(DataType);

						if((dataTypes != null)&&(dataTypes.Length > 0))
						{
							dtExist = true;
							lb.Items.AddRange( dataTypes );
						}
					}

					if(!dtExist)
					{
						// Add the items in the list
						//cache all the column type (for DB2)
						System.Collections.Generic.List<string> sdt = vsConnInst.GetSupportedDataTypes();
						// List<string>.Sort uses the default string comparer, so the fallback list
						// appears in alphabetical order.
						sdt.Sort();
						lb.Items.AddRange(sdt.ToArray());
					}
				}
				else
				{
					//display the current data type
					lb.Items.AddRange(new object[] { DataType });
				}

				// A ListBox is returned for both CREATE and ALTER. In ALTER mode it holds only the
				// current type, so no other type can be chosen.
				return lb; 

			}
			else if ( (m_col.getIdentity() == true) && (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_IDENTITY_SEED"))) )
			{
				// For New Tables, assume the user allows us to set the identity seed as we see fit
				// Make it the local equivalent of Int64.MaxValue
				Int64 maxVal = Int64.MaxValue;
				// Reached only for identity columns. For a non-identity column the seed falls
				// through the later tests to CheckWithTheSubClass, which returns null in this
				// class. The single item is boxed as a long.
				lb.Items.AddRange(new object[] {  maxVal });
				return lb;
			}
			else if ( (m_col.getIdentity() == true) && (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_IDENTITY_INCREMENT"))) )
			{
				// For New Tables, assume the user allows us to set the identity increment as we see fit
				// Make it the local equivalent of Int64.MaxValue
				Int64 maxVal = Int64.MaxValue;
				Int32 zero = 0;
				// The items mix a boxed long (Int64.MaxValue) and a boxed int (0), so a consumer
				// reading them must not assume a single numeric type.
				lb.Items.AddRange(new object[] {  maxVal, zero });
				return lb;
			}
			else if(whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS")))
			{
				// With no connection, a plain string array is returned instead of a ListBox, so
				// callers of QueryListBox must handle both kinds of result.
				if(this.vsConnInst == null)
				{
					String[] units = new String[3];
					units[0] = CNLS.loadString("BYTES");
					units[1] = CNLS.loadString("MEGA_BYTES");
					units[2] = CNLS.loadString("GIGA_BYTES");

					return units;
				}
				else
				{
					if(this.vsConnInst.IsFeatureSupported(ProviderFeature.DataTypes))
					{
						// Provider units are used only when the provider reports data type support
						// and returns at least one entry. Otherwise execution reaches the same
						// three localized defaults as the no-connection case, again returned as an
						// array.
						String[] units =  this.vsConnInst.GetUnits();
						if ((units != null)&&(units.Length>0))
						{
							lb.Items.AddRange(units);
							return lb;
						}
					}

					String[] units1 = new String[3];
					units1[0] = CNLS.loadString("BYTES");
					units1[1] = CNLS.loadString("MEGA_BYTES");
					units1[2] = CNLS.loadString("GIGA_BYTES");

					return units1;
				}
			}
			else if(whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
			{
				// The formula gets a text editor widget, not a list. It is given this object so
				// the editor can reach the column's properties.
				TextEditorWidget te = new TextEditorWidget();
				te.ContainedProperties = this;

				return te;
			}

			// Catches every property not matched above, including identity seed and increment when
			// the column is not an identity column.
			return CheckWithTheSubClass(whichProp);
		}


		/// <summary>
		/// Can contain customization of information depending on the current table type
		/// </summary>
		protected override Object CheckWithTheSubClass (String whichProp)
		{
			// by default, does not contain any sub-classes
			return null;
		}

        /// <summary>
        /// Adds the column's properties to the property command list
        /// </summary>
        /// <returns></returns>
        public override void AddPropertyCommands()
        {
            // All commands use the same flags (true, false). An exception from any Add is caught
            // and ignored, so entries added before the failure stay in the list.
            try
            {
                // By default, add the generic column property items
                this.PropertyCommands.Add(new PropertyCommand(
                    "Name",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "Length",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "Precision",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "Scale",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "DataType",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "Comment",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "AllowNulls",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "DataTypeSchema",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "DefaultValue",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "Formula",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "IdentityIncrement",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "IdentitySeed",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "IsBinaryData",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "IsIdentity",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "IsPersisted",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "IsPrimaryKey",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "NumRowsToPersist",
                    true,
                    false));
                this.PropertyCommands.Add(new PropertyCommand(
                    "Units",
                    true,
                    false));
            }
            catch (System.Exception)
            {                
            }
        }

        #endregion

    }
}
