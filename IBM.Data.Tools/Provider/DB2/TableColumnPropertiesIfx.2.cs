/*
 * Exposes one Informix table column to a property grid: each grid property reads or writes the
 * Column_Informix held in m_col, and attributes supply its localized label, category, editor and
 * visibility. The constructor builds the column, applies VARCHAR defaults through the same
 * properties, then clears the name. When the grid needs a pick list or editor, it calls
 * QueryListBox with a property's display name. That returns a data-type ListBox, a unit array or a
 * formula editor, depending on the property and on whether the column is being created or
 * modified. AddPropertyCommands registers a command for each property by name.
 */
using IBM.Data.Tools.BravoZa;
using IBMCore = IBM.Data.Tools.BravoZa.Core;
using IBM.Data.Tools.Provider.Common;
using System;
using System.Collections;
using System.ComponentModel;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Widgets;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Design;
using CNLS=IBM.Data.Tools.Utilities.Common.CNLS;

namespace IBM.Data.Tools.Provider.DB2
{
	public class TableColumnPropertiesIfx : TableColumnProperties
	{
		/// <summary>
		/// Backing object for every property in this class, including the Informix-only ones, which
		/// cast it to Column_Informix on each access.
		/// </summary>
		protected Column_Informix m_col=null;

		public ArrayList compatibleDTypes_Int=null;
		public ArrayList compatibleDTypes_Decimal=null;
		public ArrayList compatibleDTypes_Float=null;
		public ArrayList compatibleDTypes_Char=null;
		public ArrayList compatibleDTypes_Graphic=null;
		public ArrayList compatibleDTypes_Binary=null;
		public ArrayList compatibleDTypes_Date=null;
		public TableColumnPropertiesIfx(VSConnection vsConn) : base(vsConn)
		{			
			// The column must exist before setDefaults runs, because the properties it sets write
			// straight through to m_col.
			m_col = new Column_Informix(vsConn);
			// setDefaults is virtual, so a subclass override runs here, before that subclass's own
			// constructor body.
			setDefaults();
			// Runs after setDefaults, so a new column starts with an empty name whatever the
			// defaults did.
			m_col.Name = "";//default name
		}
 

		/// <summary>
		/// Makes the column a nullable VARCHAR of the default VARCHAR length. The DataType setter
		/// writes into m_col.dataType without a null check, so that object must already exist when
		/// this runs.
		/// </summary>
		protected virtual void setDefaults()
		{            
			DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
			AllowNulls = true;
		}
		
		#region "local properties & methods"
		/// <summary>
		/// Static, so the count is shared by all instances and keeps rising for every column named
		/// during the process; nothing resets it.
		/// </summary>
		private static int g_newColIndex=0;
		[Browsable(false)]
		private String getDefaultName()
		{
			// Incremented before use, so the first call returns the localized prefix followed by
			// 1, and the next call the prefix followed by 2.
			g_newColIndex++;
            return CNLS.loadString("DEFAULT_COL_NAME") + g_newColIndex;
		}
		#endregion

		#region "over-ride properties"
		[Browsable(false)]
		public override IColumn ContainedObject
		{
			get {return m_col;}
			// The cast throws InvalidCastException for any IColumn that is not a Column_Informix;
			// a null value is stored as is.
			set {m_col = (Column_Informix)value;}
		}				
		
		[Description("TABCOLS_WGT_COLUMN_NAME_Desc")]
		[DisplayName("TABCOLS_WGT_COLUMN_NAME")]
		[Category("TABCOLS_WGT_GENERAL")]    
		[Editor(typeof(string), typeof(string))]
		public override String Name
		{
			// The grid shows the name formatted as a user identifier, while the setter stores the
			// raw text as typed.
			get 
			{ 
				return SQLIdentifierFormatter.FormatUserIdentifier(m_col.Name); 
			}
			set
			{
				m_col.Name = value;
			}
		}

		//datatype
		[Description("TABCOLS_WGT_DATA_TYPE_Desc")]
		[DisplayName("TABCOLS_WGT_DATA_TYPE")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof (PropertyCombo), typeof (UITypeEditor))]
		public override String DataType
		{
			get
			{
				// Returns an empty string instead of throwing when the column has no data type
				// object; the setter below dereferences dataType without that check.
				if (((Column_Informix)m_col).dataType==null) return ""; 
 
				return SQLIdentifierFormatter.FormatUserIdentifier(((Column_Informix)m_col).dataType.DataTypeName);
			}
			set
			{
				((Column_Informix)m_col).dataType.DataTypeName	= value;
			}
		}

        /// <summary>
        /// Hidden from the grid but still backed by the column and listed in AddPropertyCommands.
        /// </summary>
        [Browsable(false)]
        [Description("TABCOLS_WGT_COMMENT_Desc")]
        [DisplayName("TABCOLS_WGT_COMMENT")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
		public override String Comment
		{
            get { return m_col.Comment; }
            set { m_col.Comment = value; }
		}

        [Description("TABCOLS_WGT_ALLOW_NULLS_Desc")]
        [DisplayName("TABCOLS_WGT_ALLOW_NULLS")]
        [Category("TABCOLS_WGT_GENERAL")]
        [TypeConverter(typeof(Boolean))]
        public override Boolean AllowNulls
        {
            get
            {
				return m_col.AllowNulls;
            }
			set
			{
				m_col.AllowNulls = value;
			}
		}

        [Description("TABCOLS_WGT_PKEY_Desc")]
        [DisplayName("TABCOLS_WGT_PKEY")]
        [Category("TABCOLS_WGT_GENERAL")]
        [TypeConverter(typeof(Boolean))]
        public override Boolean IsPrimaryKey
        {
            // Delegates to the column's getter and setter method pair rather than to a property.
            get { return m_col.isPrimaryKey(); }
            set {m_col.setPrimaryKey(value);}
        }

        [Description("TABCOLS_WGT_BINARY_DATA_Desc")]
        [DisplayName("TABCOLS_WGT_BINARY_DATA")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Browsable(false)]
        [TypeConverter(typeof(Boolean))]
        public override Boolean IsBinaryData
        {
            get { return m_col.IsBinaryData; }
            set { m_col.IsBinaryData = value; }
        }

        [Description("TABCOLS_WGT_IS_PERSISTED_Desc")]
        [DisplayName("TABCOLS_WGT_IS_PERSISTED")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]        
        [Browsable(false)]
        [TypeConverter(typeof(Boolean))]
        public override Boolean IsPersisted
        {
            get { return m_col.IsPersisted(); }
            set { m_col.setPersisted(value); }
        }	

        [Description("TABCOLS_WGT_IS_IDENTITY_Desc")]
        [DisplayName("TABCOLS_WGT_IS_IDENTITY")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [Browsable(false)]
        [TypeConverter(typeof(Boolean))]
        public override Boolean IsIdentity
        {
            get { return m_col.isIdentity(); }
            set { m_col.setIdentity(value); }
        }	

        [Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc")]
        [DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        public override String DataTypeSchema
		{
            // Formatted on read like Name and DataType, but stored unformatted.
            get { return SQLIdentifierFormatter.FormatUserIdentifier(m_col.DataTypeSchema); }
            set { m_col.DataTypeSchema = value; }
        }

        [Description("TABCOLS_WGT_LENGTH_Desc")]
        [DisplayName("TABCOLS_WGT_LENGTH")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        public override int Length
        {
            get { return m_col.Length; }
            set { m_col.Length = value; }
        }
        
        [Description("TABCOLS_WGT_PRECISION_Desc")]
        [DisplayName("TABCOLS_WGT_PRECISION")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        public override int Precision
        {
            get{return m_col.Precision;}
            set{m_col.Precision = value;}
        }


        [Description("TABCOLS_WGT_SCALE_Desc")]
        [DisplayName("TABCOLS_WGT_SCALE")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
		public override int Scale
        {
            get { return m_col.Scale; }
            set { m_col.Scale = value; }
		}
		
        [Description("TABCOLS_WGT_NUM_TO_PERSIST_Desc")]
        [DisplayName("TABCOLS_WGT_NUM_TO_PERSIST")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [Browsable(false)]
        [Editor(typeof(int), typeof(int))]
        public override int NumRowsToPersist
        {
            get { return m_col.NumRowsToPersist; }
            set { m_col.NumRowsToPersist = value; }
        }
   
        /// <summary>
        /// Hidden from the grid, yet QueryListBox still hands out a text editor widget for it.
        /// </summary>
        [Description("TABCOLS_WGT_FORMULA_Desc")]
        [DisplayName("TABCOLS_WGT_FORMULA")]
        [Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
        [Editor(typeof (PropertyCombo), typeof (UITypeEditor))]
        [Browsable(false)]
        public override String Formula
        {
            get { return m_col.Formula; }
            set { m_col.Formula = value; }
        }

		[Description("TABCOLS_WGT_DEFAULT_VALUE_Desc")]
		[DisplayName("TABCOLS_WGT_DEFAULT_VALUE")]
		[Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
		[Editor(typeof(string), typeof(string))]
		public override String DefaultValue  
        {
            get { return m_col.DefaultValue; }
            set { m_col.DefaultValue = value; }
		}

        [Description("TABCOLS_WGT_IDENTITY_INCREMENT_Desc")]
        [DisplayName("TABCOLS_WGT_IDENTITY_INCREMENT")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [Browsable(false)]
        [Editor(typeof(int), typeof(int))]
		public override int  IdentityIncrement
        {
            get { return m_col.IdentityIncrement; }
            set { m_col.IdentityIncrement = value; }
		}

        [Description("TABCOLS_WGT_IDENTITY_SEED_Desc")]
        [DisplayName("TABCOLS_WGT_IDENTITY_SEED")]
        [Category("TABCOLS_WGT_IDENTITY_SPEC")]
        [Browsable(false)]
        [Editor(typeof(int), typeof(int))]
		public override int IdentitySeed
        {
            get { return m_col.IdentitySeed; }
            set { m_col.IdentitySeed = value; }
        }

        /// <summary>
        /// Hidden from the grid; its three choices come from QueryListBox, not from this property.
        /// </summary>
        [Description("TABCOLS_WGT_UNITS_Desc")]
        [DisplayName("TABCOLS_WGT_UNITS")]
        [Category("TABCOLS_WGT_GENERAL")]
        [TypeConverter(typeof(PropertyList))]
        [Browsable(false)]
        public override String Units  
        {
            get { return ((Column_Informix)m_col).Units; }
            set { ((Column_Informix)m_col).Units = value; }
		}			

        /// <summary>
        /// StartIndex, TimeQualifier, Storage and Reserve are Informix-only additions, not base
        /// overrides, and each simply forwards to the cast column.
        /// </summary>
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        public int StartIndex
        {
            get { return ((Column_Informix)m_col).StartIndex; }
            set { ((Column_Informix)m_col).StartIndex = value; }
		}			
		
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        public String TimeQualifier
        {
            get { return ((Column_Informix)m_col).TimeQualifier; }
            set { ((Column_Informix)m_col).TimeQualifier = value; }
		}	 
   
        [Description("TABCOLS_WGT_Storage_Desc")]
        [DisplayName("TABCOLS_WGT_Storage")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        [Browsable(false)]
        public String Storage
        {
            get { return ((Column_Informix)m_col).Storage; }
            set { ((Column_Informix)m_col).Storage = value; }
        }
   
        [Description("TABCOLS_WGT_Reserve_Desc")]
        [DisplayName("TABCOLS_WGT_Reserve")]
        [Category("TABCOLS_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        public int Reserve
        {
            get { return ((Column_Informix)m_col).Reserve; }
            set { ((Column_Informix)m_col).Reserve = value; }
        }

        #endregion

		#region "local QueryListBox() & CheckWithTheSubClass() methods"
		/// <summary>
		/// whichProp is compared with localized display names loaded through CNLS, so callers must
		/// pass the DisplayName text, not the property name. The result type varies: a ListBox for
		/// the data type, a string array for units, a TextEditorWidget for the formula, otherwise
		/// whatever CheckWithTheSubClass returns.
		/// </summary>
		public override Object QueryListBox(String whichProp)
		{
			ListBox lBox = new ListBox();

			if( whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE"))) 
            {
				// A column being modified (state equal to MODIFY, ignoring case) may only move to
				// types related to its current one.
				if (string.Compare(((Column_Informix)m_col).state, ACTION_FLAG.MODIFY.ToString(), true) == 0)
				{
				    // Equivalent types are requested only when the connection reports user-defined
				    // type column support. If that support is missing, or the call returns null or
				    // an empty array, the list holds just the current formatted type.
				    if (this.VsConnInst != null && this.VsConnInst.IsFeatureSupported(ProviderFeature.UdtColumnSupport))
				    {
				        string[] types = this.VsConnInst.GetEquivalentTypes(DataType);

				        if (types != null) 
		                    if (types.Length != 0)
				            {
				                lBox.Items.AddRange(types);
				                return lBox;
				            }
				    }

					lBox.Items.Add(DataType);
					return lBox;
				}

				// A new column may take any type the connection supports, sorted alphabetically. A
				// column in any other state, or with a null state, falls through to
				// CheckWithTheSubClass.
				if (string.Compare(((Column_Informix)m_col).state, ACTION_FLAG.CREATE.ToString(), false) == 0)
				{
			    	List<String> dataTypes = this.vsConnInst.GetSupportedDataTypes();
				    dataTypes.Sort();
					String[] types = dataTypes.ToArray();
					lBox.Items.AddRange(types);
					return lBox;
				}

				return CheckWithTheSubClass(whichProp);
			}

			if( whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS")) ) 
			{
			    // Returned as a plain string array rather than a ListBox; the entries are the
			    // localized byte, megabyte and gigabyte unit names in that order.
			    string[] str = new string[3];
			    str[0] = CNLS.loadString("BYTES");
			    str[1] = CNLS.loadString("MEGA_BYTES");
			    str[2] = CNLS.loadString("GIGA_BYTES");
			    return str;
			}

			if( whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")) ) 
			{
				// The widget edits this object's properties directly through ContainedProperties.
				TextEditorWidget textEdit = new TextEditorWidget();
				textEdit.ContainedProperties = this;
				return textEdit;
			}
			
			// Every property without its own branch above ends here.
			return CheckWithTheSubClass(whichProp);
		}//for list properties

		/// <summary>
		/// Always null here, meaning no list; a subclass can override it to supply lists for
		/// properties this class does not handle.
		/// </summary>
		protected override Object CheckWithTheSubClass(String whichProp)
		{
			return null;
		}
		#endregion

		#region "Base Class Method Overrides"
		/// <summary>
		/// Registers one PropertyCommand per property, keyed by the exact property name string, so
		/// renaming a property needs the matching string changed here. An exception from any Add is
		/// caught and ignored, leaving the commands added before it in place and the rest missing.
		/// </summary>
		public override void AddPropertyCommands()
		{
			try
			{
				this.PropertyCommands.Add(new PropertyCommand("Name", true, false));
				this.PropertyCommands.Add(new PropertyCommand("Length", true, false));
				this.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
				this.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
				this.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
				this.PropertyCommands.Add(new PropertyCommand("Comment", false, false));
				this.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
				this.PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
				this.PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
				this.PropertyCommands.Add(new PropertyCommand("Formula", false, false));
				this.PropertyCommands.Add(new PropertyCommand("IdentityIncrement", false, false));
				this.PropertyCommands.Add(new PropertyCommand("IdentitySeed", false, false));
				this.PropertyCommands.Add(new PropertyCommand("IsBinaryData", false, false));
				this.PropertyCommands.Add(new PropertyCommand("IsIdentity", false, false));
				this.PropertyCommands.Add(new PropertyCommand("IsPersisted", false, false));
				this.PropertyCommands.Add(new PropertyCommand("IsPrimaryKey", true, false));
				this.PropertyCommands.Add(new PropertyCommand("NumRowsToPersist", false, false));
				this.PropertyCommands.Add(new PropertyCommand("Units", false, false));
				this.PropertyCommands.Add(new PropertyCommand("StartIndex", true, false));
				this.PropertyCommands.Add(new PropertyCommand("TimeQualifier", true, false));
				this.PropertyCommands.Add(new PropertyCommand("Storage", true, false));
				this.PropertyCommands.Add(new PropertyCommand("Reserve", true, false));
			}
			catch (System.Exception)
			{
			}
		}
		#endregion
	}//end of class
 }//namespace
